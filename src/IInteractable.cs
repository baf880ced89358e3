/// <summary>
/// Something a character can check for and then interact with.
/// </summary>
public interface IInteractable
{
    bool CanInteract(Character character);
    bool Interact(Character character);
}
