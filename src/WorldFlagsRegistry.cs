/*
 * Keeps the set of world flags raised so far. Registering the same flag again keeps one entry, and
 * there is no way to remove a flag.
 */
using System.Collections.Generic;

public class WorldFlagsRegistry : SingletonMonobehaviour<WorldFlagsRegistry>
{
    private readonly HashSet<WorldFlagType> _flags = new HashSet<WorldFlagType>();

    public void RegisterFlag(WorldFlagType flag)
    {
        _flags.Add(flag);
    }

    public bool IsFlagRegistered(WorldFlagType flag)
    {
        return _flags.Contains(flag);
    }
}
