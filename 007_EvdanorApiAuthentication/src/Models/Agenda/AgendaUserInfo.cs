/*
 * Extends the shared API user-info model with an optional email address.
 */
using Evdanor.Models.Models.Api;

namespace Evdanor.ApiAuthentication.Models.Agenda;

public class AgendaUserInfo : ApiUserInfo
{
    public string? Email { get; set; }
}
