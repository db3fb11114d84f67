namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// 200 answer of GET /clients; TotalItems from the Total-Items header.
/// </summary>
internal class MyTaxConnectIncomeGetClientsResponse : Evdanor.Helper.Models.ApiResponseObject
{
    public List<ApiMyTaxClient> ApiMyTaxClients { get; set; }

    public int TotalItems { get; set; }
}
