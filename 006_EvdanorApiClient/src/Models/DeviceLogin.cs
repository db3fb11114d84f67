using Newtonsoft.Json;

namespace Evdanor.ApiClient.Models;

public class DeviceLogin
{
    /// <summary>
    /// DeviceId is the Hardwareid
    /// </summary>
    [JsonProperty("DeviceId")]
    public string DeviceId { get; set; }
    /// <summary>
    /// The explicit names fix the JSON keys, so renaming these properties does not change the wire
    /// format.
    /// </summary>
    [JsonProperty("Code")]
    public string Code { get; set; }
}
