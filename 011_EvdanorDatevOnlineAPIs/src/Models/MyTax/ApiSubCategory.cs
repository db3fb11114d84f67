/*
 * Maps a sub-category's id and name, set either by deserialisation or through the two-argument
 * constructor.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

internal class ApiSubCategory
{
    [JsonProperty("id")]
    public string Id { get; set; }


    [JsonProperty("name")]
    public string Name { get; set; }

    public ApiSubCategory()
    {
    }

    public ApiSubCategory(string id, string name)
    {
        Id = id;
        Name = name;
    }
}
