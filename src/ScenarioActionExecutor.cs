/*
 * Runs one deserialized scenario action as a coroutine, turning it into calls on the character,
 * the registries, SoundManager or Game. Only the move, play-animation and wait actions yield time;
 * the rest finish in the same step. WasPathBlocked is cleared when each action starts, is set only
 * by a move, and is read by the caller once the coroutine ends. The scenario name and the action
 * index appear only in the warning text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one scenario action at a time for a character; an action whose anchor, interactable or
/// animation is not found is skipped with a warning.
/// </summary>
public class ScenarioActionExecutor
{
    private readonly Character _character;
    private readonly PathGraph _pathGraph;
    private readonly WorldAnchorRegistry _anchorRegistry;
    private readonly InteractableRegistry _interactableRegistry;
    private readonly string _scenarioName;

    public ScenarioActionExecutor(
        Character character,
        PathGraph pathGraph,
        WorldAnchorRegistry anchorRegistry,
        InteractableRegistry interactableRegistry,
        string scenarioName)
    {
        _character = character;
        _pathGraph = pathGraph;
        _anchorRegistry = anchorRegistry;
        _interactableRegistry = interactableRegistry;
        _scenarioName = scenarioName;
    }

    public bool WasPathBlocked { get; private set; }

    public IEnumerator Execute(ScenarioActionData action, int index)
    {
        // The flag is cleared first, so a blocked move is not reported again for the action after
        // it.
        WasPathBlocked = false;
        switch (action.Type)
        {
            case ScenarioActionType.MoveToAnchor:
                yield return MoveToAnchor(action.Anchor, index);
                break;
            // The guarded cases come before the plain labels below, so a PlayAnimation or
            // SetWalkAnimation with no animation falls to the warning case.
            case ScenarioActionType.PlayAnimation when action.Animation != null:
                yield return _character.PlayAnimationAsync(action.Animation.Value, action.Angle, action.Duration);
                break;
            case ScenarioActionType.SetWalkAnimation when action.Animation != null:
                _character.SetWalkAnimation(action.Animation.Value);
                break;
            case ScenarioActionType.PlayAnimation:
            case ScenarioActionType.SetWalkAnimation:
                Warn(index, "no animation given");
                break;
            case ScenarioActionType.Wait:
                // With no duration set, the wait is zero seconds.
                yield return new WaitForSeconds(action.Duration ?? 0f);
                break;
            case ScenarioActionType.PlaySound:
                SoundManager.PlaySound(action.Sound);
                break;
            case ScenarioActionType.Interact:
                // The interactable is found by GameObject name beneath the registry, and whether
                // TryInteract succeeds is not checked.
                if (_interactableRegistry.TryGetInteractable(action.Interactable, out IInteractable interactable))
                    _character.TryInteract(interactable);
                else
                    Warn(index, $"interactable '{action.Interactable}' not found");
                break;
            // An absent item is None: pick up drops whatever is held, drop accepts any item.
            case ScenarioActionType.PickUpItem:
                _character.TryPickUpItem(action.Item ?? ItemType.None);
                break;
            case ScenarioActionType.DropItem:
                _character.TryDropItem(action.Item ?? ItemType.None);
                break;
            case ScenarioActionType.ThrowItem:
                _character.ThrowItem();
                break;
            case ScenarioActionType.FireSucceed:
                // The fire result is sent to the single Game instance.
                Game.Instance.FireSucceed();
                break;
            case ScenarioActionType.FireFailed:
                Game.Instance.FireFailed();
                break;
        }
    }

    /// <summary>
    /// Walks the path to the anchor on the character's depth plane, then steps in depth to the
    /// anchor itself unless the path was blocked.
    /// </summary>
    private IEnumerator MoveToAnchor(string anchorName, int index)
    {
        if (!_anchorRegistry.TryGetAnchorByName(anchorName, out WorldAnchor anchor))
        {
            Warn(index, $"anchor '{anchorName}' not found");
            yield break;
        }

        Vector3 start = _character.transform.position;
        // The target keeps the character's own z, so the walk stays on its current depth plane.
        Vector3 target = new Vector3(anchor.Position.x, anchor.Position.y, start.z);
        if (!_pathGraph.TryFindPathToPosition(start, target, out List<Vector3> waypoints))
        {
            Warn(index, $"no path to anchor '{anchorName}'");
            yield break;
        }

        yield return _character.MoveAlongPathWithZAlignAsync(waypoints, _pathGraph);
        // This is read as soon as the walk coroutine ends, so it reflects that walk.
        WasPathBlocked = _character.LastMovementWasBlocked;
        if (!WasPathBlocked)
            yield return _character.MoveAlongZPreservingYAsync(anchor.Position.z);
    }

    private void Warn(int index, string message)
    {
        Debug.LogWarning($"ScenarioActionExecutor: scenario '{_scenarioName}', action {index}: {message}.");
    }
}
