using System.Collections.Generic;
using Newtonsoft.Json;

public class ScenarioData
{
    /// <summary>
    /// The name of the file the scenario was loaded from, for warnings.
    /// </summary>
    [JsonIgnore]
    public string Name;

    [JsonProperty("conditions")]
    public List<ScenarioConditionData> Conditions;

    [JsonProperty("actions")]
    public List<ScenarioActionData> Actions;
}
