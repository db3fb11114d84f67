/*
 * Reads the clients array into a public field; the field is null if the key is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models.Personnel;

public class ApiPersonnelClients
{
    [JsonProperty("clients")]
    public List<ApiPersonnelClient> Clients;
}
