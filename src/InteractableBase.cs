/*
 * The base for scene interactables: CanInteract forwards to CanInteractInternal, which each
 * subclass implements along with Interact.
 */
using UnityEngine;

public abstract class InteractableBase : MonoBehaviour, IInteractable
{
    public bool CanInteract(Character character)
    {
        return CanInteractInternal(character);
    }

    protected abstract bool CanInteractInternal(Character character);

    public abstract bool Interact(Character character);
}
