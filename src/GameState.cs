/*
 * Serializable game progress: one pass flag and best star count per stage, listed by stage index.
 */
using System.Collections.Generic;

public class GameState : BaseState
{
    public override StateType Type => StateType.Game;

    public List<StageState> Stages = new List<StageState>();

    public class StageState
    {
        public bool IsPassed;
        public int StarsCollected;
    }
}
