/*
 * Registers scene 0 with its builder and loads it, then reads standard input line by line until
 * end of input. Each line is one command: a wait, a click or slider value on a shown control, a
 * focus change, or a key name that is pressed and followed by one frame. Unknown commands are
 * reported, not acted on. At end of input the host quits.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the game's scene and runs the frame loop with input from its
/// standard input, one line at a time.
/// </summary>
public static class Program
{
    public static void Main()
    {
        EngineHost.RegisterScene(0, ShipScene.Build);
        EngineHost.LoadScene(0);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Repeated spaces give no empty words, so a blank line yields none and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;

            switch (words[0])
            {
                case "wait":
                    // Invariant culture makes "0.5" parse the same under any machine locale.
                    EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Find<Button>(words[1])?.onClick.Invoke();
                    break;
                case "slide":
                    Slider slider = Find<Slider>(words[1]);
                    if (slider != null)
                        slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    break;
                case "focus":
                case "unfocus":
                    EngineHost.Focus(words[0] == "focus");
                    break;
                default:
                    // Enum.TryParse also accepts a number, so "32" gives Space.
                    if (Enum.TryParse(words[0], out KeyCode key))
                    {
                        EngineHost.PressKey(key);
                        // One frame runs right after the press so that Input.GetKeyDown can see
                        // it.
                        EngineHost.RunFrame();
                    }
                    else
                    {
                        Console.WriteLine("Program: unknown input '" + line + "'.");
                    }
                    break;
            }
        }

        EngineHost.Quit();
    }

    /// <summary>
    /// Only what is shown can be used, so inactive objects are not found.
    /// </summary>
    private static T Find<T>(string name) where T : Component
    {
        T found = UnityEngine.Object.FindObjectsByType<T>(FindObjectsSortMode.None).FirstOrDefault(c => c.gameObject.name == name);
        if (found == null)
            Console.WriteLine($"Program: no {typeof(T).Name} '{name}' is shown.");
        return found;
    }
}
