/*
 * Declares fetching Agenda user details for an access token; the method returns the result
 * directly, not a Task.
 */
using Evdanor.ApiAuthentication.Models.Agenda;

namespace Evdanor.ApiAuthentication.Interfaces;

public interface IAgendaAuth
{
    AgendaUserInfo GetAgendaUserInfoAsync(string accessToken);
}
