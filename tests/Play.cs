/*
 * Helpers that load a scene built in code as scene 0, advance frames, build a fast walker or a
 * path locker, and check the order of printed lines. Run, Until and Complete return the text
 * printed to the console while their frames ran, and Complete leaves out its first frame.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene built in code and lets it play, as the start does, and reads what the stand-in prints.
/// </summary>
public static class Play
{
    /// <summary>
    /// Each load points PlayerPrefs at a new temp file named by a fresh GUID, so every scene gets
    /// its own preferences path.
    /// </summary>
    public static void Scene(Action build)
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        EngineHost.RegisterScene(0, build);
        EngineHost.LoadScene(0);
    }

    /// <summary>
    /// The finally puts the previous writer back even when act throws, for example on a failed
    /// assertion, so later output is not caught in this StringWriter.
    /// </summary>
    public static string Capture(Action act)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static string Run(float seconds) => Capture(() => EngineHost.Run(seconds));

    /// <summary>
    /// The timeout counts from the current Time.time: with Time.time at 3 and the default 10,
    /// frames stop once Time.time reaches 13. The assertion after the loop carries the whole log,
    /// so a timeout shows what happened.
    /// </summary>
    public static string Until(Func<bool> done, float timeout = 10f)
    {
        string log = Capture(() =>
        {
            for (float end = Time.time + timeout; !done() && Time.time < end;)
                EngineHost.RunFrame();
        });
        Assert.True(done(), log);
        return log;
    }

    /// <summary>
    /// One frame starts the coroutine and afterFirstFrame can inspect the state mid-way; the flag
    /// set by Then ends the wait.
    /// </summary>
    public static string Complete(MonoBehaviour owner, IEnumerator routine, Action afterFirstFrame = null)
    {
        bool done = false;
        owner.StartCoroutine(Then(routine, () => done = true));
        EngineHost.RunFrame();
        afterFirstFrame?.Invoke();
        return Until(() => done);
    }

    /// <summary>
    /// The private _moveSpeed is set to 20 by name so that walks in tests end in few frames.
    /// </summary>
    public static Character Walker(Vector3 position)
    {
        Character walker = ShipScene.BuildCharacter<Character>("Walker", position, true);
        EngineHost.Set(walker, "_moveSpeed", 20f);
        return walker;
    }

    /// <summary>
    /// A box 0.5 deep in x and 3 in y and z on the PathLocker layer; tests place it across a path
    /// segment to block it.
    /// </summary>
    public static GameObject PathLocker(Vector3 position)
    {
        GameObject locker = ShipScene.Create("Locker", position);
        locker.layer = LayerMask.NameToLayer("PathLocker");
        ShipScene.Add<BoxCollider>(locker).size = new Vector3(0.5f, 3f, 3f);
        return locker;
    }

    /// <summary>
    /// Each search starts at the index of the previous match, so the lines must occur in the given
    /// order; a missing or misplaced line fails with the whole log.
    /// </summary>
    public static void InOrder(string log, params string[] lines)
    {
        int position = 0;
        foreach (string line in lines)
        {
            position = log.IndexOf(line, position, StringComparison.Ordinal);
            Assert.True(position >= 0, $"'{line}' missing or out of order in:\n{log}");
        }
    }

    private static IEnumerator Then(IEnumerator routine, Action after)
    {
        yield return routine;
        after();
    }
}
