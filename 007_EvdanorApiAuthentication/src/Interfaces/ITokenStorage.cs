/*
 * Declares saving one token with its expiry time and loading the stored token info back.
 */
using Evdanor.ApiAuthentication.Models.TokenStorage;

namespace Evdanor.ApiAuthentication.Interfaces;

public interface ITokenStorage
{
    void SaveTokens(string token, DateTime tokenExpirationTime);

    TokenInfo LoadTokens();
}
