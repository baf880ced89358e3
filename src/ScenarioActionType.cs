/// <summary>
/// Kinds of scenario step, each handled by one case in ScenarioActionExecutor.Execute.
/// </summary>
public enum ScenarioActionType
{
    MoveToAnchor,
    PlayAnimation,
    SetWalkAnimation,
    Wait,
    PlaySound,
    Interact,
    PickUpItem,
    DropItem,
    ThrowItem,
    FireSucceed,
    FireFailed
}
