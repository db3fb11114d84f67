/*
 * Maps a personnel client through public fields; both numbers are int, and the GUID is kept as
 * plain text.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Personnel;

public class ApiPersonnelClient
{
    [JsonProperty("client_guid")]
    public string ClientGUID;

    [JsonProperty("client_number")]
    public int ClientNumber;

    [JsonProperty("consultant_number")]
    public int ConsulantNumber;

    [JsonProperty("name")]
    public string Name;
}
