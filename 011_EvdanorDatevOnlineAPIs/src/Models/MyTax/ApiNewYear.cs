/*
 * Holds a tax year as text; the property is private, yet Newtonsoft.Json still serialises it
 * because of its JsonProperty attribute.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

public class ApiNewYear
{
    public ApiNewYear()
    {
    }

    public ApiNewYear(string taxYear)
    {
        TaxYear = taxYear;
    }

    [JsonProperty("tax_year")]
    private string TaxYear { get; set; }
}
