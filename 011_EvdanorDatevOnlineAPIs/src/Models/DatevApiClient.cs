/*
 * Maps a client record from snake_case JSON keys onto typed properties, with both numbers read as
 * long. ToString gives a one-line summary of all four fields.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models;

internal class DatevApiClient
{
    [JsonProperty("client_number")] public long ClientNumber { get; set; }

    [JsonProperty("consultant_number")] public long ConsultantNumber { get; set; }

    [JsonProperty("id")] public string Id { get; set; }

    [JsonProperty("name")] public string Name { get; set; }

    public override string ToString()
    {
        return
            $"DatevApiClient - Id: '{Id}', ClientNumber: '{ClientNumber}', ConsultantNumber: '{ConsultantNumber}', Name: '{Name}'";
    }
}
