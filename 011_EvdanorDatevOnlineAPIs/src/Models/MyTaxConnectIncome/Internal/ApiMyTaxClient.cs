using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// One client of GET /clients of the mytax-income-tax-documents API ("Meine Steuern").
/// </summary>
internal class ApiMyTaxClient
{
    [JsonProperty("client_id")]
    public string? ClientId { get; set; }

    [JsonProperty("client_name")]
    public string? ClientName { get; set; }

    [JsonProperty("client_email")]
    public string? ClientEmail { get; set; }

    [JsonProperty("client_lueid")]
    public string? ClientLueid { get; set; }

    [JsonProperty("client_zmoid")]
    public string? ClientZmoid { get; set; }

    public string? ConsultantNumber { get; set; }

    public string? ClientNumber { get; set; }

    public string? BaseNumber { get; set; }

    /// <summary>
    /// Fills ConsultantNumber, ClientNumber and BaseNumber from the client id
    /// "{consultant number}-{client number}-{base number}"; a part the id lacks stays null.
    /// </summary>
    public void SetNumbers()
    {
        string[] numbers = (ClientId ?? string.Empty).Split('-', 3);
        ConsultantNumber = numbers.Length > 0 ? numbers[0] : null;
        ClientNumber = numbers.Length > 1 ? numbers[1] : null;
        BaseNumber = numbers.Length > 2 ? numbers[2] : null;
    }
}
