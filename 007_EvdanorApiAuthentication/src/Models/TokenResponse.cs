using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Evdanor.ApiAuthentication.Models;

/// <summary>
/// Token endpoint response of the OAuth2 sign-in. The expiry times count from the moment the
/// object is created, i.e. when the response is read. Both attribute kinds name the same keys,
/// because RestSharp reads with System.Text.Json and the code itself with Newtonsoft.
/// </summary>
public class TokenResponse
{
    private readonly DateTime _receivedAt = DateTime.Now;
    private readonly DateTime? _refreshTokenExpiration;

    [JsonProperty(PropertyName = "access_token")]
    [JsonPropertyName("access_token")]
    public string AccessToken { get; set; }

    [JsonProperty(PropertyName = "refresh_token")]
    [JsonPropertyName("refresh_token")]
    public string RefreshToken { get; set; }

    [JsonProperty(PropertyName = "id_token")]
    [JsonPropertyName("id_token")]
    public string IdentityToken { get; set; }

    [JsonProperty(PropertyName = "token_type")]
    [JsonPropertyName("token_type")]
    public string TokenType { get; set; }

    /// <summary>
    /// Lifetime of the access token in seconds.
    /// </summary>
    [JsonProperty(PropertyName = "expires_in")]
    [JsonPropertyName("expires_in")]
    public int ExpiresIn { get; set; }

    /// <summary>
    /// Lifetime of the refresh token in seconds; null when the server does not send it.
    /// </summary>
    [JsonProperty(PropertyName = "refresh_token_expires_in")]
    [JsonPropertyName("refresh_token_expires_in")]
    public int? RefreshTokenExpiresIn { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public DateTime AccessTokenExpiration => _receivedAt.AddSeconds(ExpiresIn);

    /// <summary>
    /// The stored expiry for a token loaded from storage, else the receipt time plus
    /// RefreshTokenExpiresIn (no lifetime means already expired).
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public DateTime RefreshTokenExpiration => _refreshTokenExpiration ?? _receivedAt.AddSeconds(RefreshTokenExpiresIn ?? 0);

    public TokenResponse()
    {
    }

    /// <summary>
    /// A response holding only a stored refresh token; its access token counts as expired.
    /// </summary>
    public TokenResponse(string refreshToken, DateTime refreshTokenExpiration)
    {
        RefreshToken = refreshToken;
        _refreshTokenExpiration = refreshTokenExpiration;
    }
}
