/// <summary>
/// Stores per-stage progress in the loaded GameState and writes the whole state back to storage
/// after each change; reads go straight to State, which is loaded or created on first access.
/// </summary>
public class GameSave : StateManager<GameState, GameStateInitializer>
{
    public const string FileName = "game_save";
    protected override string _fileName => FileName;

    public void SetStagePassed(int stageIndex, int stars)
    {
        State.Stages[stageIndex].IsPassed = true;
        // Only raises the count, so a 2-star replay after a 3-star pass keeps 3.
        if(State.Stages[stageIndex].StarsCollected < stars) 
            State.Stages[stageIndex].StarsCollected = stars;
        WriteSave();
    }
    public bool IsStagePassed(int stageIndex)
    {
        // Any negative index counts as passed without touching Stages.
        if(stageIndex < 0)
            return true;
        return State.Stages[stageIndex].IsPassed;
    }
    public int GetStageStarsAmount(int stageIndex) => State.Stages[stageIndex].StarsCollected;

    public void OpenAll()
    {
        foreach (var state in State.Stages)
        {
            state.IsPassed = true;
        }

        WriteSave();
    }

    public bool IsFirstStagePassed() => IsStagePassed(0);
}
