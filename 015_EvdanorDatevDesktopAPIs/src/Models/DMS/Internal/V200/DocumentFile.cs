using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200
{
    /// <summary>
    /// Answer of POST /datev/api/dms/v2/document-files: the id of the uploaded file.
    /// </summary>
    [DataContract]
    internal class DocumentFile
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
