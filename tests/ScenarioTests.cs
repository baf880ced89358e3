/*
 * Loads the full ship scene and drives its scenario runner, sometimes with scenario files supplied
 * as JSON text. The tests check which scenario is chosen, what failing actions log, how a path
 * locker, Space and R change the course of play, when the game shows its win or lose screen after
 * three shots, and how each condition type evaluates. The sailor's speed is raised to 20 so walks
 * fit in the run times used.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class ScenarioTests
{
    private Character _sailor;
    private CharacterScenarioRunner _runner;

    /// <summary>
    /// The runner is expected exactly once in the scene, and the sailor is the Character on the
    /// same object.
    /// </summary>
    private void LoadShip()
    {
        Play.Scene(ShipScene.Build);
        _runner = Find<CharacterScenarioRunner>();
        _sailor = _runner.GetComponent<Character>();
        EngineHost.Set(_sailor, "_moveSpeed", 20f);
    }

    /// <summary>
    /// Single fails unless exactly one object of type T is found.
    /// </summary>
    private static T Find<T>() where T : Object => Object.FindObjectsByType<T>(FindObjectsSortMode.None).Single();

    /// <summary>
    /// The asset's name is what the loader and executor print, as in scenario 'work'.
    /// </summary>
    private static TextAsset Scenario(string name, string json) => new TextAsset(json) { name = name };

    private IInteractable Interactable(string name)
    {
        Find<InteractableRegistry>().TryGetInteractable(name, out IInteractable interactable);
        return interactable;
    }

    [Fact]
    public void RunnerPlaysTheFirstScenarioWhoseConditionsHold_AndPicksAgain()
    {
        LoadShip();
        // Order matters here, as the first scenario whose conditions hold is expected to run:
        // broken and empty are rejected when loaded, gated needs HotBath, which is never
        // registered, work needs an empty hand, as at the start, and later has no conditions but
        // comes after work.
        EngineHost.Set(_runner, "_scenarioFiles", new[]
        {
            Scenario("broken", "{ 'actions': ["),
            Scenario("empty", "{ 'actions': [] }"),
            Scenario("gated", "{ 'conditions': [ { 'type': 'FlagRegistered', 'flag': 'HotBath' } ], 'actions': [ { 'type': 'PlaySound', 'sound': 'CannonFire' } ] }"),
            Scenario("work", @"{ 'conditions': [ { 'type': 'HasItem', 'item': 'None' } ], 'actions': [
                { 'type': 'MoveToAnchor', 'anchor': 'nowhere' },
                { 'type': 'Interact', 'interactable': 'nowhere' },
                { 'type': 'PickUpItem', 'item': 'Gun' },
                { 'type': 'SetWalkAnimation', 'animation': 'Surprised' },
                { 'type': 'MoveToAnchor', 'anchor': 'cannon1' },
                { 'type': 'PlayAnimation', 'animation': 'Action', 'angle': 90, 'duration': 0.2 },
                { 'type': 'ThrowItem' },
                { 'type': 'Wait', 'duration': 0.1 },
                { 'type': 'PlaySound', 'sound': 'Tap' },
                { 'type': 'PickUpItem', 'item': 'Bucket' },
                { 'type': 'MoveToAnchor', 'anchor': 'bath' },
                { 'type': 'Interact', 'interactable': 'bath' },
                { 'type': 'Wait', 'duration': 1.2 },
                { 'type': 'DropItem', 'item': 'BucketWater' } ] }"),
            Scenario("later", "{ 'actions': [ { 'type': 'PlaySound', 'sound': 'CannonFire' }, { 'type': 'Wait', 'duration': 1 } ] }"),
        });

        // Within 4.5 s work runs once and starts again; its first two actions name an unknown
        // anchor and an unknown interactable, are logged with indices 0 and 1, and the scenario
        // goes on.
        string log = Play.Run(4.5f);
        Assert.Contains("ScenarioLoader: scenario 'broken' is not valid JSON", log);
        Assert.Contains("ScenarioLoader: scenario 'empty' has no actions.", log);
        // The second Instantiated Gun(Clone) is searched from the bubble line onward, so it must
        // come from a later throw: after the water bucket is dropped the hand is empty again and
        // work, listed before later, is chosen once more.
        Play.InOrder(log,
            "ScenarioActionExecutor: scenario 'work', action 0: anchor 'nowhere' not found.",
            "ScenarioActionExecutor: scenario 'work', action 1: interactable 'nowhere' not found.",
            "Animator Sailor: Surprised",
            "Animator Sailor: Action",
            "Instantiated Gun(Clone)",
            "Sounds: plays Tap once",
            "Text Bubble: Отлично, набрали водичку!",
            "Instantiated Gun(Clone)");
        // No CannonFire anywhere shows that neither gated nor later was played.
        Assert.DoesNotContain("CannonFire", log);
    }

    [Fact]
    public void PathLockerAcrossTheWalkRunsRageThenAFreshChoice()
    {
        LoadShip();
        Play.Run(0.5f);
        // The locker goes down half a second into play; the test expects carrying, surprise, a
        // slash and a thrown gun, and the bath never made hot.
        Play.PathLocker(new Vector3(-2f, 0f, 0f));

        WorldFlagsRegistry flags = SingletonMonobehaviour<WorldFlagsRegistry>.Instance;
        string log = Play.Until(() => flags.IsFlagRegistered(WorldFlagType.GunThrowed));
        Play.InOrder(log, "Animator Sailor: Carrying", "Animator Sailor: Surprised", "Animator Sailor: Slash", "Instantiated Gun(Clone)");
        Assert.False(flags.IsFlagRegistered(WorldFlagType.HotBath));
    }

    [Fact]
    public void SpaceSpeedsUp_AndTheNpcLeavesItsScenarioForTheFinishingSet()
    {
        LoadShip();
        // A runner disabled and enabled again, before and after the game starts, still answers both events.
        _runner.enabled = false;
        _runner.enabled = true;
        Assert.Contains("Animator Sailor: Action", Play.Run(0.5f));
        _runner.enabled = false;
        _runner.enabled = true;
        EngineHost.PressKey(KeyCode.Space);

        // cannon1 refusing the sailor marks the shot as fired; by then the speed-up flag is set,
        // the other ship has appeared and the sailor holds nothing.
        string log = Play.Until(() => !Interactable("cannon1").CanInteract(_sailor));
        Assert.True(Game.Instance.SpeedUped);
        Assert.Contains("Animator OtherShip: Appear", log);
        Assert.False(_sailor.HasAnyItem);
    }

    [Theory]
    [InlineData(false, "WinScreen", "Disappear")]
    [InlineData(true, "LoseScreen", "Sink")]
    public void TheThirdShotDecidesTheGameTwoSecondsLater(bool hit, string screen, string shipState)
    {
        LoadShip();
        Game.Instance.FireFailed();
        Game.Instance.FireFailed();
        if (hit)
            Game.Instance.FireSucceed();
        else
            Game.Instance.FireFailed();
        // A further call comes after the third shot; the single screen line asserted below shows
        // it decides nothing more.
        Game.Instance.FireSucceed();

        // Nothing at 1.8 s and a screen by 2.4 s bracket the two-second delay after the third
        // shot.
        Assert.DoesNotContain("Screen(Clone)", Play.Run(1.8f));
        string log = Play.Run(0.6f);
        Play.InOrder(log, $"Instantiated {screen}(Clone)", $"Animator OtherShip: {shipState}");
        Assert.Single(log.Split('\n'), line => line.Contains("Screen(Clone)"));
    }

    [Fact]
    public void RReloadsTheSceneAndTheGameStartsAgain()
    {
        LoadShip();
        Play.Run(0.3f);
        Game old = Game.Instance;
        EngineHost.PressKey(KeyCode.R);

        string log = Play.Run(0.5f);
        // After the reload the old Game must compare equal to null, as a destroyed Unity object
        // does, while a new Instance exists and the music and the sailor's first animation start
        // again in order.
        Assert.True(old == null);
        Assert.True(Game.Instance != null);
        Play.InOrder(log, "AudioSource Music: plays Theme", "Animator Sailor: Action");
    }

    [Fact]
    public void EachConditionTypeHolds_AndNotInvertsIt()
    {
        LoadShip();
        // The registries come from the loaded ship, so names such as bath and cannon1 refer to
        // that scene.
        var context = new ScenarioConditionContext(_sailor, Find<PathGraph>(), Find<WorldAnchorRegistry>(), Find<InteractableRegistry>(), null);
        // Conditions are parsed straight from single-quoted JSON, which Newtonsoft.Json accepts.
        bool Met(string json) => ScenarioConditionEvaluator.AreAllMet(JsonConvert.DeserializeObject<List<ScenarioConditionData>>(json), context);

        // A null list counts as met.
        Assert.True(ScenarioConditionEvaluator.AreAllMet(null, context));
        Assert.True(Met("[ { 'type': 'AnchorReachable', 'anchor': 'bath' } ]"));
        Assert.False(Met("[ { 'type': 'AnchorReachable', 'anchor': 'nowhere' } ]"));
        // not set to true turns a failed check into a pass.
        Assert.True(Met("[ { 'type': 'AnchorReachable', 'anchor': 'nowhere', 'not': true } ]"));
        Assert.False(Met("[ { 'type': 'FlagRegistered', 'flag': 'HotBath' } ]"));
        SingletonMonobehaviour<WorldFlagsRegistry>.Instance.RegisterFlag(WorldFlagType.HotBath);
        Assert.True(Met("[ { 'type': 'FlagRegistered', 'flag': 'HotBath' } ]"));
        // HasItem with None holds while the sailor's hand is empty, as it is at load.
        Assert.True(Met("[ { 'type': 'HasItem', 'item': 'None' } ]"));
        Assert.False(Met("[ { 'type': 'HasItem', 'item': 'Gun' } ]"));
        Assert.True(Met("[ { 'type': 'CanInteract', 'interactable': 'cannon1' } ]"));
        // Both conditions must hold: cannon1 is usable but no gun is held, so the list fails.
        Assert.False(Met("[ { 'type': 'CanInteract', 'interactable': 'cannon1' }, { 'type': 'HasItem', 'item': 'Gun' } ]"));
    }
}
