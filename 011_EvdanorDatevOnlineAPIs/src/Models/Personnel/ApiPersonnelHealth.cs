using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Personnel;

/// <summary>
/// Health reply holding only the status text.
/// </summary>
public class ApiPersonnelHealth
{
    [JsonProperty("status")]
    public string Status;
}
