using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// An answer other than 200; Error is read from the body where it is JSON.
    /// </summary>
    internal class ErrorResponse : ApiResponseObject
    {
        public Error Error { get; set; }
    }
}
