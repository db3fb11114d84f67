using Evdanor.ApiAuthentication.Interfaces;
using Evdanor.ApiAuthentication.Models.Agenda;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ApiAuthentication;

/// <summary>
/// Reads the Agenda user profile for an access token from another sign-in (the licence check
/// compares its e-mail); uses the same Agenda sign-in server settings as <see cref="AgendaApi"/>.
/// </summary>
public class AgendaAuth : AgendaApi, IAgendaAuth
{
    public AgendaAuth(ILogger logger) : base(logger)
    {
    }

    public AgendaUserInfo GetAgendaUserInfoAsync(string accessToken)
    {
        // Runs on the thread pool and blocks on Result, like ValidateToken, so no caller context
        // is captured.
        return Task.Run(async () =>
        {
            await LoadDiscoveryDocumentAsync();
            return await GetUserInfoAsync3(accessToken);
        }).Result;
    }
}
