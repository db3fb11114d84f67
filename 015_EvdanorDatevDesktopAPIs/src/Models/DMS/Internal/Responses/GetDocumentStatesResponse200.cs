/*
 * Holds the list of v1 DocumentState entries from a successful answer, next to the members
 * inherited from ApiResponseObject.
 */
using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/dms/v1/documentstates.
    /// </summary>
    internal class GetDocumentStatesResponse200 : ApiResponseObject
    {
        public List<DocumentState> DocumentStates { get; set; }
    }
}
