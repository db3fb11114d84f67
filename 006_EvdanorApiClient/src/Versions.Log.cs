/*
 * Optional logger shared by all Versions methods and passed to Request.
 */
using Evdanor.Logging.Interfaces;

namespace Evdanor.ApiClient;

public static partial class Versions
{
    public static ILogger? _log { get; set; }
}
