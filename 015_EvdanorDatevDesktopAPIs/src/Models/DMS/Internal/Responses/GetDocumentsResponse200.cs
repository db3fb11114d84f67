/*
 * Holds the list of v1 Document entries from a successful answer, next to the inherited
 * ApiResponseObject members.
 */
using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/dms/v1/documents.
    /// </summary>
    internal class GetDocumentsResponse200 : ApiResponseObject
    {
        public List<Document> Documents { get; set; }
    }
}
