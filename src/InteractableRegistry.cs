using UnityEngine;

/// <summary>
/// Interactables are found by the name of their GameObject among the ones beneath the registry.
/// </summary>
public class InteractableRegistry : MonoBehaviour
{
    public bool TryGetInteractable(string name, out IInteractable interactable)
    {
        foreach (InteractableBase candidate in GetComponentsInChildren<InteractableBase>(true))
        {
            if (candidate.gameObject.name != name)
                continue;

            interactable = candidate;
            return true;
        }

        interactable = null;
        return false;
    }
}
