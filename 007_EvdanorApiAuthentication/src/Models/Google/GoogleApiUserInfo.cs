/*
 * Adds the profile picture and locale fields, each bound to its JSON key, to the shared user-info
 * model.
 */
using Evdanor.Models.Models.Api;
using Newtonsoft.Json;

namespace Evdanor.ApiAuthentication.Models.Google;

public class GoogleApiUserInfo : ApiUserInfo
{
    [JsonProperty(PropertyName = "picture")]
    public string Picture { get; set; }

    [JsonProperty(PropertyName = "locale")]
    public string Locale { get; set; }
}
