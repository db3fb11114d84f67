using Evdanor.Helper.Models;

namespace Evdanor.Datev.DesktopAPIs.Models.Diag.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/diagnostics/v1/echo.
    /// </summary>
    internal class GetEchoResponse200 : ApiResponseObject
    {
        public Echo Echo { get; set; }
    }
}
