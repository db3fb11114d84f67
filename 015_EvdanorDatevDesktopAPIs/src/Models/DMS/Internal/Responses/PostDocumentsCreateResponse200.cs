using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// Success answer of POST /datev/api/dms/v2/documents.
    /// </summary>
    internal class PostDocumentsCreateResponse200 : ApiResponseObject
    {
        public DocumentV200 Document { get; set; }
    }
}
