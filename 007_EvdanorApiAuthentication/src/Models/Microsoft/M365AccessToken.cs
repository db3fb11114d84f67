/*
 * Adds the ext_expires_in value to TokenResponse and keeps it as a string.
 */
using Newtonsoft.Json;

namespace Evdanor.ApiAuthentication.Models.Microsoft;

public class M365AccessToken : TokenResponse
{
    [JsonProperty(PropertyName = "ext_expires_in")]
    public string ExtendedExpiresIn { get; set; }
}
