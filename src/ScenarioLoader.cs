/*
 * Parses a text asset as scenario JSON and stamps it with the file's name. It rejects, with a
 * warning and a null result, text that is not valid JSON and scenarios that have no actions.
 */
using Newtonsoft.Json;
using UnityEngine;

public static class ScenarioLoader
{
    public static bool TryLoad(TextAsset file, out ScenarioData scenario)
    {
        scenario = null;
        try
        {
            scenario = JsonConvert.DeserializeObject<ScenarioData>(file.text);
        }
        catch (JsonException exception)
        {
            Debug.LogWarning($"ScenarioLoader: scenario '{file.name}' is not valid JSON: {exception.Message}");
            return false;
        }

        // The text null deserializes to null. Missing conditions are allowed, but a scenario needs
        // at least one action.
        if (scenario == null || scenario.Actions == null || scenario.Actions.Count == 0)
        {
            Debug.LogWarning($"ScenarioLoader: scenario '{file.name}' has no actions.");
            scenario = null;
            return false;
        }

        scenario.Name = file.name;
        return true;
    }
}
