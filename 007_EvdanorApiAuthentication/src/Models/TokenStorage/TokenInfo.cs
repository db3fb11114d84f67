/*
 * Holds the refresh token and its expiry, which are serialized to JSON before being protected and
 * written to disk.
 */
using System;

namespace Evdanor.ApiAuthentication.Models.TokenStorage;

public class TokenInfo
{
    #region Properties

    public string RefreshToken { get; set; }

    public DateTime RefreshTokenExpirationTime { get; set; }

    #endregion
}
