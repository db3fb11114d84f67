/*
 * Carries a tax year and a category key under snake_case JSON names and exposes them through
 * IApiMetaData.
 */
using Newtonsoft.Json;
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

internal class ApiMetaData : IApiMetaData
{
    [JsonProperty("tax_year")]
    public int TaxYear { get; set; }


    [JsonProperty("category_metadata_key")]
    public string CategoryMetadataKey { get; set; }
}
