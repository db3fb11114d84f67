/*
 * Partner record mapped to camel-case JSON keys through Newtonsoft.Json attributes. Id reads the
 * key partnerId, and Address reads the key adress exactly as spelled there, so renaming either
 * attribute stops those values from being filled. Devices is a list of strings and is null unless
 * the JSON sets it.
 */
using Newtonsoft.Json;

namespace Evdanor.ApiClient.Models;

public class Partner
{
    [JsonProperty("partnerId")]
    public int Id { get; set; }

    [JsonProperty("shortName")]
    public string ShortName { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("adress")]
    public string Address { get; set; }

    [JsonProperty("email")]
    public string Email { get; set; }

    [JsonProperty("additionalInformation")]
    public string AdditionalInformation { get; set; }

    [JsonProperty("adminName")]
    public string AdminName { get; set; }

    [JsonProperty("adminShortHand")]
    public string AdminShortHand { get; set; }

    [JsonProperty("adminPassword")]
    public string AdminPassword { get; set; }

    [JsonProperty("pin")]
    public string Pin { get; set; }
    
    [JsonProperty("isDeleted")]
    public bool IsDeleted { get; set; }

    [JsonProperty("devices")]
    public List<string> Devices { get; set; }
}
