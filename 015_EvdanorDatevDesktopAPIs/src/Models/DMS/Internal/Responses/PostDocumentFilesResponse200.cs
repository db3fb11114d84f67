/*
 * Holds the DocumentFile, which carries the new file's int id, from a successful upload answer.
 */
using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// Success answer of POST /datev/api/dms/v2/document-files.
    /// </summary>
    internal class PostDocumentFilesResponse200 : ApiResponseObject
    {
        public DocumentFile DocumentFile { get; set; }
    }
}
