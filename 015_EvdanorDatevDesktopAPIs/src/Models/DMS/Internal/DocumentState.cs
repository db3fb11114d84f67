using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// One state of GET /datev/api/dms/v1/documentstates and the document classes it is valid for.
    /// </summary>
    [DataContract]
    internal class DocumentState
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "valid_document_classes", EmitDefaultValue = false)]
        public List<int> ValidDocumentClasses { get; set; }
    }
}
