/*
 * Uses the shared user-info model unchanged and adds no fields of its own.
 */
using Evdanor.Models.Models.Api;

namespace Evdanor.ApiAuthentication.Models.Microsoft;

public class Microsoft365ApiUserInfo : ApiUserInfo
{
}
