/*
 * Describes one file entry of a version 2.0 document. Unlike the v1 post item, it carries no file
 * content. It refers to a file already uploaded through DocumentFileId, and also holds dates, a
 * link and a revision comment. The constructor sets every member but Id, which only a read answer
 * fills.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200
{
    /// <summary>
    /// A structure item (file) of a v2.0 document; a posted item refers to an uploaded file by its document file id.
    /// </summary>
    [DataContract]
    internal class StructureItemV200
    {
        /// <summary>
        /// All nine arguments are optional. An item built for a post sets, for example, name,
        /// counter, type and document file id, and leaves the rest null so they are dropped.
        /// </summary>
        public StructureItemV200(string name = default, int? counter = default, DateTime? creationDate = default, DateTime? lastModificationDate = default, int? type = default, int? parentCounter = default, string documentLink = default, int? documentFileId = default, string revisionComment = default)
        {
            Name = name;
            Counter = counter;
            CreationDate = creationDate;
            LastModificationDate = lastModificationDate;
            Type = type;
            ParentCounter = parentCounter;
            DocumentLink = documentLink;
            DocumentFileId = documentFileId;
            RevisionComment = revisionComment;
        }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Counter numbers the item within its document, and ParentCounter names the counter of the
        /// item above it.
        /// </summary>
        [DataMember(Name = "counter", EmitDefaultValue = false)]
        public int? Counter { get; set; }

        [DataMember(Name = "creation_date", EmitDefaultValue = false)]
        public DateTime? CreationDate { get; set; }

        [DataMember(Name = "last_modification_date", EmitDefaultValue = false)]
        public DateTime? LastModificationDate { get; set; }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public int? Type { get; set; }

        [DataMember(Name = "parent_counter", EmitDefaultValue = false)]
        public int? ParentCounter { get; set; }

        [DataMember(Name = "document_link", EmitDefaultValue = false)]
        public string DocumentLink { get; set; }

        /// <summary>
        /// Takes the int id from a PostDocumentFilesResponse200 DocumentFile, which links this item
        /// to the uploaded bytes.
        /// </summary>
        [DataMember(Name = "document_file_id", EmitDefaultValue = false)]
        public int? DocumentFileId { get; set; }

        [DataMember(Name = "revision_comment", EmitDefaultValue = false)]
        public string RevisionComment { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null on items built locally and is not written.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
