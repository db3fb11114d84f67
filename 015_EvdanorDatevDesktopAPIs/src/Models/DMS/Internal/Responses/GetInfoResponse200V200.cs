/*
 * Holds the InfoV200 record from a successful answer, next to the inherited ApiResponseObject
 * members.
 */
using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/dms/v2/info.
    /// </summary>
    internal class GetInfoResponse200V200 : ApiResponseObject
    {
        public InfoV200 Info { get; set; }
    }
}
