/*
 * Maps the register and separation flags to short JSON keys. All three are nullable, so a key
 * missing from the JSON stays null instead of becoming false.
 */
using Newtonsoft.Json;

namespace Evdanor.Models.Common.Workflow;

public class BaseRegisterJson
{
    [JsonProperty("IsReg")]
    public bool? IsRegister { get; set; }

    [JsonProperty("DelReg")]
    public bool? DeleteRegisterPage { get; set; }

    [JsonProperty("IsSep")]
    public bool? IsSeparationPage { get; set; }
}
