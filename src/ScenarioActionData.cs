/*
 * One JSON scenario action: keys map to fields by name, enums are read from their string names,
 * and keys an action leaves out stay null, or the default value for the type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
 
public class ScenarioActionData
{
    [JsonProperty("type")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ScenarioActionType Type;
 
    [JsonProperty("anchor")]
    public string Anchor;
 
    [JsonProperty("animation")]
    [JsonConverter(typeof(StringEnumConverter))]
    public CharacterAnimations? Animation;
 
    [JsonProperty("angle")]
    public float? Angle;
 
    [JsonProperty("duration")]
    public float? Duration;

    [JsonProperty("sound")]
    public string Sound;

    [JsonProperty("interactable")]
    public string Interactable;

    [JsonProperty("item")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ItemType? Item;
}
