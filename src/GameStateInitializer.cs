/*
 * Builds a fresh GameState with 40 stages, each not passed and holding zero stars.
 */
using UnityEngine;

public class GameStateInitializer : BaseStateInitializer<GameState>
{
    public override GameState Create()
    {
        GameState state = base.Create();
        for (int i = 0; i < 40; i++)
        {
            state.Stages.Add(new GameState.StageState());
        }
        return state;
    }
}
