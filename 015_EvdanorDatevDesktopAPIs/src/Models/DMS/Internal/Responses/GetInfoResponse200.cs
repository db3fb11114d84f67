using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/dms/v2/info (v1.2 requests).
    /// </summary>
    internal class GetInfoResponse200 : ApiResponseObject
    {
        public V120.Info Info { get; set; }
    }
}
