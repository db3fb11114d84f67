/*
 * Extends the shared user-info model with an email address and its verified flag. Each key is
 * named for both Newtonsoft.Json and System.Text.Json, so either serializer maps the snake_case
 * names, and ToString puts every field on one line.
 */
using Newtonsoft.Json;
using Evdanor.Models.Models.Api;
using System.Text.Json.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models;

internal class DatevApiApiUserInfo : ApiUserInfo
{
    [JsonProperty(PropertyName = "email")] [JsonPropertyName("email")]
    public string? Email { get; set; }

    [JsonProperty(PropertyName = "email_verified")]
    [JsonPropertyName("email_verified")]
    public bool EmailVerified { get; set; }

    public override string ToString()
    {
        return
            $"DatevApiApiUserInfo - Name: '{Name}', GivenName: '{GivenName}', FamilyName: '{FamilyName}', Sub: '{Sub}', Email: '{Email}', EmailVerified: {EmailVerified}";
    }
}
