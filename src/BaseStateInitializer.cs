/*
 * Makes fresh states stamped with the current save version; Dispose does nothing.
 */
using System;

public class BaseStateInitializer<T> : IDisposable where T : BaseState, new()
{
    public virtual T Create()
    {
        return new T { SaveVersion = GameVersion.SaveVersionParam };
    }

    public void Dispose()
    {
    }
}
