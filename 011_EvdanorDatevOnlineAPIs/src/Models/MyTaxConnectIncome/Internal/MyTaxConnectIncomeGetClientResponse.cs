namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// 200 answer of GET /clients/{id}.
/// </summary>
internal class MyTaxConnectIncomeGetClientResponse : Evdanor.Helper.Models.ApiResponseObject
{
    public ApiMyTaxClient ApiMyTaxClient { get; set; }
}
