/*
 * Stored as short values starting at 1, so default 0 names no member.
 */
namespace Evdanor.ApiClient.Models.Enums;

public enum HealthMessageType : short
{
    Info = 1,
    Warning = 2,
    Error = 3,
    Exception = 4
}
