namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// 200 answer of POST .../folders/{folder}/documents.
/// </summary>
internal class MyTaxConnectIncomePostDocumentResponse : Evdanor.Helper.Models.ApiResponseObject
{
    public ApiMyTaxDocument ApiMyTaxDocument { get; set; }
}
