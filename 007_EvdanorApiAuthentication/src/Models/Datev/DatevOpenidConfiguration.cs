/*
 * Holds an OpenID Connect discovery document, with each property bound by Newtonsoft.Json to its
 * standard snake_case key. Every member is nullable, so a key absent from the JSON stays null and
 * callers must check before use.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.ApiAuthentication.Models.Datev;

[Serializable]
public class DatevOpenidConfiguration
{
    [JsonProperty(PropertyName = "authorization_endpoint")]
    public string? AuthorizationEndpoint { get; set; }

    [JsonProperty(PropertyName = "token_endpoint")]
    public string? TokenEndpoint { get; set; }

    [JsonProperty(PropertyName = "issuer")]
    public string? Issuer { get; set; }

    /// <summary>
    /// Points to the key set used to validate tokens signed by the issuer.
    /// </summary>
    [JsonProperty(PropertyName = "jwks_uri")]
    public string? JwksUri { get; set; }

    [JsonProperty(PropertyName = "userinfo_endpoint")]
    public string? UserInfoEndpoint { get; set; }

    [JsonProperty(PropertyName = "revocation_endpoint")]
    public string? RevocationEndpoint { get; set; }

    [JsonProperty(PropertyName = "check_session_iframe")]
    public string? CheckSessionIframe { get; set; }

    [JsonProperty(PropertyName = "end_session_endpoint")]
    public string? EndSessionEndpoint { get; set; }

    /// <summary>
    /// An empty JSON array gives an empty list, while a missing key leaves the list null.
    /// </summary>
    [JsonProperty(PropertyName = "response_types_supported")]
    public List<string>? ResponseTypesSupported { get; set; }

    [JsonProperty(PropertyName = "subject_types_supported")]
    public List<string>? SubjectTypesSupported { get; set; }

    [JsonProperty(PropertyName = "id_token_signing_alg_values_supported")]
    public List<string>? IdTokenSigningAlgValuesSupported { get; set; }
}
