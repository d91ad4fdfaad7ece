/*
 * Binds a JSON object keyed "1" through "5" to five int properties.
 */
using Newtonsoft.Json;

namespace dalbelix.data.custom
{
    public class GemsJson
    {
    /// <summary>
    /// With NullValueHandling.Ignore, a null value for a key is skipped, leaving the property at 0.
    /// </summary>
    [JsonProperty("1", NullValueHandling = NullValueHandling.Ignore)]
    public int _1 { get; set; }

    [JsonProperty("2", NullValueHandling = NullValueHandling.Ignore)]
    public int _2 { get; set; }
    
    [JsonProperty("3", NullValueHandling = NullValueHandling.Ignore)]
    public int _3 { get; set; }
    
    [JsonProperty("4", NullValueHandling = NullValueHandling.Ignore)]
    public int _4 { get; set; }
    
    [JsonProperty("5", NullValueHandling = NullValueHandling.Ignore)]
    public int _5 { get; set; }
    }
}
