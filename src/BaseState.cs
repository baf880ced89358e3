public abstract class BaseState
{
    public enum StateType
    {
        Game
    }

    public abstract StateType Type { get; }

    /// <summary>
    /// A stored state of another version is replaced by a fresh one.
    /// </summary>
    public int SaveVersion;
}
