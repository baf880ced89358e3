/// <summary>
/// Kinds of scenario condition, each tested by one case in ScenarioConditionEvaluator.IsMet.
/// </summary>
public enum ScenarioConditionType
{
    AnchorReachable,
    FlagRegistered,
    HasItem,
    CanInteract
}
