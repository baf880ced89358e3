/// <summary>
/// Carries, unchanged after construction, what conditions are tested against: the character's
/// position and items, the path graph and anchors for reachability, the interactables for
/// interaction checks, and the flags registry. A null flags argument is never stored.
/// </summary>
public class ScenarioConditionContext
{
    public ScenarioConditionContext(
        Character character,
        PathGraph pathGraph,
        WorldAnchorRegistry anchorRegistry,
        InteractableRegistry interactableRegistry,
        WorldFlagsRegistry flagsRegistry)
    {
        Character = character;
        PathGraph = pathGraph;
        AnchorRegistry = anchorRegistry;
        InteractableRegistry = interactableRegistry;
        // The runner passes null, which stands for the scene's registry.
        FlagsRegistry = flagsRegistry != null ? flagsRegistry : SingletonMonobehaviour<WorldFlagsRegistry>.Instance;
    }

    public Character Character { get; }
    public PathGraph PathGraph { get; }
    public WorldAnchorRegistry AnchorRegistry { get; }
    public InteractableRegistry InteractableRegistry { get; }
    public WorldFlagsRegistry FlagsRegistry { get; }
}
