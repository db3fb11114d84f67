/*
 * Declares an obsolete Microsoft 365 access: fetching a client-credential token for a tenant with
 * an optional scope, and cancellable authentication with user name and password.
 */
using Evdanor.ApiAuthentication.Models.Microsoft;

namespace Evdanor.ApiAuthentication.Interfaces;

[Obsolete]
public interface IMicrosoft365Auth
{
    #region Methods

    Task<M365AccessToken?> GetAccessTokenAsync(string clientId, string clientSecret, string tenantId, string? scope = null);

    Task<string> Authenticate(string tenantId, string cientId, string clientSecret, string user, string password, CancellationToken cancellationToken);

    #endregion
}
