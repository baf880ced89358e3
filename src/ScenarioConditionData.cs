using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// One scenario condition deserialised from JSON; each optional field applies only to the condition
/// types that use it.
/// </summary>
public class ScenarioConditionData
{
    [JsonProperty("type")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ScenarioConditionType Type;

    [JsonProperty("anchor")]
    public string Anchor;

    [JsonProperty("flag")]
    [JsonConverter(typeof(StringEnumConverter))]
    public WorldFlagType? Flag;

    [JsonProperty("item")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ItemType? Item;

    [JsonProperty("interactable")]
    public string Interactable;

    /// <summary>
    /// True inverts the result of the condition.
    /// </summary>
    [JsonProperty("not")]
    public bool Not;
}
