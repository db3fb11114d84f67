/*
 * Reads the tax_years JSON array into a list of integers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

public class ApiAvailableYears
{
    [JsonProperty("tax_years")]
    public List<int> AvailableTaxYears { get; set; }
}
