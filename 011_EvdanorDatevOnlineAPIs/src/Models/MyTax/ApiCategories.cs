/*
 * Models a category tree from JSON: a list of categories, each with a metadata key, a name and
 * sub-categories. Every constructor creates empty lists, so the lists are non-null when the JSON
 * omits those keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

internal class ApiCategories
{
    [JsonProperty("categories")]
    public List<ApiCategory> Categories { get; set; }

    public ApiCategories()
    {
        Categories = new List<ApiCategory>();
    }
}

internal class ApiCategory
{
    [JsonProperty("metadata_key")]
    public string MetadataKey { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("sub_categories")]
    public List<ApiSubCategory> SubCategories { get; set; }

    public ApiCategory()
    {
        SubCategories = new List<ApiSubCategory>();
    }

    /// <summary>
    /// Leaves MetadataKey null; only the name and an empty sub-category list are set.
    /// </summary>
    public ApiCategory(string name)
    {
        Name = name;
        SubCategories = new List<ApiSubCategory>();
    }
}
