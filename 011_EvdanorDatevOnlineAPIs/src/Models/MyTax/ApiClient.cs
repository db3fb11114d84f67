/*
 * Maps one client of the tax API; consultant_number is read as an int, while client_number and
 * base_number are read as long.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

internal class ApiClient
{
    [JsonProperty("consultant_number")]
    public int ConsultantNumber { get; set; }


    [JsonProperty("client_number")]
    public long ClientNumber { get; set; }


    [JsonProperty("base_number")]
    public long BaseNumber { get; set; }


    [JsonProperty("id")]
    public string Id { get; set; }


    [JsonProperty("name")]
    public string Name { get; set; }
}
