/*
 * Holds one scene-wide GameSave, created in Awake after the singleton registration.
 */
using UnityEngine;

public class GameSaveController : SingletonMonobehaviour<GameSaveController>
{
    public GameSave Save { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        Save = new GameSave();
    }
}
