/// <summary>
/// World states that scenarios check through WorldFlagsRegistry.
/// </summary>
public enum WorldFlagType
{
    HotBath,
    GunThrowed
}
