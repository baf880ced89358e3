/*
 * A cannon that NPC characters may fire only once: interacting plays its "Fire" animator state and
 * marks it fired, after which CanInteractInternal refuses.
 */
using UnityEngine;

public class Cannon : InteractableBase
{
    [SerializeField] private Animator _animator;

    private enum State
    {
        Normal,
        Fired
    }
    
    /// <summary>
    /// Defaults to Normal, so each cannon starts ready to fire.
    /// </summary>
    private State _state;

    protected override bool CanInteractInternal(Character character)
    {
        if (!character.IsNpc)
            return false;
        
        if (_state == State.Fired)
            return false;
        
        return true;
    }

    public override bool Interact(Character character)
    {
        _animator.Play("Fire");
        _state = State.Fired;
        return true;
    }

    public void PlaySound()
    {
        SoundManager.PlaySound("CannonFire");
    }
}
