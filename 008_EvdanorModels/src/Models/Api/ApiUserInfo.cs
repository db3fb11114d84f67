/*
 * Holds a user's display name, given and family names and subject identifier from a JSON payload.
 * Each property carries both a Newtonsoft.Json and a System.Text.Json attribute, so either
 * serializer maps the same snake_case keys.
 */
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Api
{
    public class ApiUserInfo
    {
        [JsonProperty(PropertyName = "name")]
        [JsonPropertyName("name")]
        public string? Name { get; set; }

        [JsonProperty(PropertyName = "given_name")]
        [JsonPropertyName("given_name")]
        public string? GivenName { get; set; }

        [JsonProperty(PropertyName = "family_name")]
        [JsonPropertyName("family_name")]
        public string? FamilyName { get; set; }

        [JsonProperty(PropertyName = "sub")]
        [JsonPropertyName("sub")]
        public string? Sub { get; set; }

        /// <summary>
        /// Formats all four values for logging; a null value prints as empty quotes.
        /// </summary>
        public override string ToString()
        {
            return $"ApiUserInfo - Name: '{Name}', GivenName: '{GivenName}', FamilyName: '{FamilyName}', Sub: '{Sub}'";
        }
    }
}
