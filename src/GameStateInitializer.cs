using UnityEngine;

public class GameStateInitializer : BaseStateInitializer<GameState>
{
    public override GameState Create()
    {
        GameState state = base.Create();
        // Fixed stage count, so stage indices outside 0..39 throw in GameSave lookups.
        for (int i = 0; i < 40; i++)
        {
            GameState.StageState stageState = new GameState.StageState();
            state.Stages.Add(stageState);
        }
        return state;
    }
}
