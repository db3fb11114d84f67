/*
 * Adds the subject, email and email-verified fields to the shared user-info model, each bound to
 * its JSON key through Newtonsoft.Json.
 */
using Evdanor.Models.Models.Api;
using Newtonsoft.Json;

namespace Evdanor.ApiAuthentication.Models.Datev;

public class DatevApiUserInfo : ApiUserInfo
{
    [JsonProperty(PropertyName = "sub")]
    public string? Sub { get; set; }

    [JsonProperty(PropertyName = "email")]
    public string? Email { get; set; }

    /// <summary>
    /// A missing "email_verified" key leaves this false.
    /// </summary>
    [JsonProperty(PropertyName = "email_verified")]
    public bool EmailVerified { get; set; }
}
