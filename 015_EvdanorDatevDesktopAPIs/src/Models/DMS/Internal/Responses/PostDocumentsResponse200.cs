/*
 * Holds the v1 Document returned by a successful post, next to the inherited ApiResponseObject
 * members.
 */
using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// 200 answer of POST /datev/api/dms/v1/documents.
    /// </summary>
    internal class PostDocumentsResponse200 : ApiResponseObject
    {
        public Document Document { get; set; }
    }
}
