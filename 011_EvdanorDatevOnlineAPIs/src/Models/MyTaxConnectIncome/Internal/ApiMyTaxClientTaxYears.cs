using Newtonsoft.Json;
using Evdanor.Datev.OnlineAPIs.Models.MyTax;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// Answer of GET/POST /clients/{id}/tax-years: the tax years of a client ("tax_years") and the years that can be added.
/// </summary>
internal class ApiMyTaxClientTaxYears : ApiAvailableYears
{
    [JsonProperty("addable_tax_years")]
    public List<int> AddableTaxYears { get; set; }

    [JsonIgnore]
    public List<int> TaxYears => AvailableTaxYears;
}
