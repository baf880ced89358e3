/*
 * Decides whether a scenario's conditions all hold by testing each one by its type against the
 * context and then applying its Not. The first failing condition ends the check.
 */
using System.Collections.Generic;

public static class ScenarioConditionEvaluator
{
    /// <summary>
    /// A scenario with no conditions always qualifies.
    /// </summary>
    public static bool AreAllMet(List<ScenarioConditionData> conditions, ScenarioConditionContext context)
    {
        if (conditions == null)
            return true;

        foreach (ScenarioConditionData condition in conditions)
        {
            // A condition fails when its result equals Not. With Not false it must be met, and
            // with Not true it must not be. An empty list also passes.
            if (IsMet(condition, context) == condition.Not)
                return false;
        }

        return true;
    }

    private static bool IsMet(ScenarioConditionData condition, ScenarioConditionContext context)
    {
        switch (condition.Type)
        {
            case ScenarioConditionType.AnchorReachable:
                return AnchorReachabilityUtility.CanReachAnchor(
                    context.Character.transform.position,
                    condition.Anchor,
                    context.AnchorRegistry,
                    context.PathGraph);
            case ScenarioConditionType.FlagRegistered:
                // A missing flag counts as not met, so the same condition with Not set to true
                // passes.
                return condition.Flag != null && context.FlagsRegistry.IsFlagRegistered(condition.Flag.Value);
            case ScenarioConditionType.HasItem:
                return condition.Item != null && context.Character.HasItem(condition.Item.Value);
            case ScenarioConditionType.CanInteract:
                return context.InteractableRegistry.TryGetInteractable(condition.Interactable, out IInteractable interactable) &&
                       interactable.CanInteract(context.Character);
            default:
                // An unknown type is never met.
                return false;
        }
    }
}
