using Evdanor.Logging.Interfaces;

namespace Evdanor.Datev.DesktopAPIs.ApiRequests;

/// <summary>
/// The request logging of Evdanor.Helper with the content type the desktop API requests send.
/// </summary>
internal class ApiRequestsHelper : Evdanor.Helper.Helpers.ApiRequestsHelper
{
    public const string CONTENT_TYPE_JSON_UTF8 = "application/json;charset=utf-8";

    public ApiRequestsHelper(ILogger logger) : base(logger)
    {
    }
}
