/// <summary>
/// The names are the Animator state names that Character plays.
/// </summary>
public enum CharacterAnimations
{
    Idle,
    Walk,
    Carrying,
    CarryingIdle,
    Action,
    Slash,
    Surprised
}
