/*
 * Describes one structure entry with a name, counter, creation and modification dates, structure
 * type, parent counter, document link, file id and revision comment. The constructor requires name
 * and structureType and throws InvalidDataException on the first null one, checking name first. Id
 * is not a constructor parameter and stays null until it is assigned.
 */
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    public class StructureItem
    {
        /// <summary>
        /// structureType defaults to 1, so leaving it out passes the check, while passing null
        /// explicitly throws. parentCounter defaults to 0, and an explicit null is also turned into
        /// 0. Example: new StructureItem("a") gives StructureType 1, ParentCounter 0 and nulls
        /// elsewhere; new StructureItem("a", parentCounter: null) still gives ParentCounter 0; new
        /// StructureItem("a", structureType: null) throws.
        /// </summary>
        public StructureItem(string? name = default, int? counter = default, DateTime? creationDate = default, DateTime? lastModificationDate = default, int? structureType = 1, int? parentCounter = 0, string? documentLink = default, int? documentFileId = default, string? revisionComment = default)
        {
            // to ensure "name" is required (not null)
            if (name == null)
            {
                throw new InvalidDataException("name is a required property for StructureItem and cannot be null");
            }
            this.Name = name;
            // to ensure "structureType" is required (not null)
            if (structureType == null)
            {
                throw new InvalidDataException("structureType is a required property for StructureItem and cannot be null");
            }
            this.StructureType = structureType;
            this.Counter = counter;
            this.CreationDate = creationDate;
            this.LastModificationDate = lastModificationDate;
            // use default value if no "parentCounter" provided
            this.ParentCounter = parentCounter ?? 0;
            this.DocumentLink = documentLink;
            this.DocumentFileId = documentFileId;
            this.RevisionComment = revisionComment;
        }

        public string? Name { get; set; }

        public int? Counter { get; set; }
        public DateTime? CreationDate { get; set; }

        public DateTime? LastModificationDate { get; set; }

        public int? StructureType { get; set; }

        public int? ParentCounter { get; set; }

        public string? DocumentLink { get; set; }

        public int? DocumentFileId { get; set; }

        public string? RevisionComment { get; set; }

        public int? Id { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class StructureItem {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Counter: ").Append(Counter).Append("\n");
            sb.Append("  CreationDate: ").Append(CreationDate).Append("\n");
            sb.Append("  LastModificationDate: ").Append(LastModificationDate).Append("\n");
            // The printed label is Type, not StructureType, so anything that searches this text
            // must look for Type.
            sb.Append("  Type: ").Append(StructureType).Append("\n");
            sb.Append("  ParentCounter: ").Append(ParentCounter).Append("\n");
            sb.Append("  DocumentLink: ").Append(DocumentLink).Append("\n");
            sb.Append("  DocumentFileId: ").Append(DocumentFileId).Append("\n");
            sb.Append("  RevisionComment: ").Append(RevisionComment).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
