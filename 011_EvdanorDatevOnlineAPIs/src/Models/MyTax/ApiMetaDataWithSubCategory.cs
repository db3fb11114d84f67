/*
 * Adds a sub_category_id to the base metadata's tax year and category key.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

internal class ApiMetaDataWithSubCategory : ApiMetaData
{
    [JsonProperty("sub_category_id")]
    public string SubCategoryId { get; set; }
}
