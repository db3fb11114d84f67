/*
 * Wraps the clients JSON array into a list of ApiClient entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Models;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

internal class ApiClients
{
    [JsonProperty("clients")]
    public List<ApiClient> Clients { get; set; }
}
