using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// Body of POST /clients/{id}/tax-years: the tax year to add.
/// </summary>
internal class MyTaxConnectIncomePostTaxYear
{
    [JsonProperty("tax_year")]
    public int TaxYear { get; set; }

    public MyTaxConnectIncomePostTaxYear(int taxYear)
    {
        TaxYear = taxYear;
    }
}
