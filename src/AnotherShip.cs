/*
 * Plays ship animator states in response to static game events: "Appear" on speed-up, then
 * "Disappear" on a win or "Sink" on a loss.
 */
using UnityEngine;

public class AnotherShip : MonoBehaviour
{
    [SerializeField] private Animator _animator;

    void Start()
    {
        Events.SpeedUp += OnSpeeduped;
        Events.GameFinished += OnGameFinished;
    }

    /// <summary>
    /// Removes the Start subscriptions so the static events stop reaching this destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        Events.SpeedUp -= OnSpeeduped;
        Events.GameFinished -= OnGameFinished;
    }

    private void OnGameFinished(bool isWin)
    {
        if (isWin)
            _animator.Play("Disappear");
        else
            _animator.Play("Sink");
    }

    private void OnSpeeduped()
    {
        _animator.Play("Appear");
    }

    public void Win()
    {
       
    }
}
