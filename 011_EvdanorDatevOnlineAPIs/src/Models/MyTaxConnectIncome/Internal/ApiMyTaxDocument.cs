using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// Answer of POST /clients/{id}/tax-years/{year}/folders/{folder}/documents: the id of the new document.
/// </summary>
internal class ApiMyTaxDocument
{
    [JsonProperty("id")]
    public string Id { get; set; }
}
