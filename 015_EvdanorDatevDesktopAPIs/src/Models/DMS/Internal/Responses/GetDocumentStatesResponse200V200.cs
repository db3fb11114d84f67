/*
 * Holds the list of version 2.0 State entries from a successful answer, each with its valid
 * document classes.
 */
using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/dms/v2/documentstates.
    /// </summary>
    internal class GetDocumentStatesResponse200V200 : ApiResponseObject
    {
        public List<State> States { get; set; }
    }
}
