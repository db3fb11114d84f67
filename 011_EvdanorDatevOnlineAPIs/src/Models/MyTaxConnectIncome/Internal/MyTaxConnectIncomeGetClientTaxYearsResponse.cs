namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// Answer of GET/POST /clients/{id}/tax-years.
/// </summary>
internal class MyTaxConnectIncomeGetClientTaxYearsResponse : Evdanor.Helper.Models.ApiResponseObject
{
    public ApiMyTaxClientTaxYears ApiMyTaxClientTaxYears { get; set; }
}
