/*
 * Plays the full ship scene, presses Space half a second in, and checks the order of printed lines
 * over the next eight seconds: the other ship appears, three shots each with its sound, then the
 * lose screen and the sinking.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void ShippedGameGivenSpacePlaysThroughThreeShotsToItsEnd()
    {
        Play.Scene(ShipScene.Build);
        Play.Run(0.5f);
        EngineHost.PressKey(KeyCode.Space);

        Play.InOrder(Play.Run(8f),
            "Animator OtherShip: Appear",
            "Animator cannon1: Fire", "plays CannonFire",
            "Animator cannon2: Fire", "plays CannonFire",
            "Animator cannon3: Fire", "plays CannonFire",
            "Instantiated LoseScreen(Clone)",
            "Animator OtherShip: Sink");
    }
}
