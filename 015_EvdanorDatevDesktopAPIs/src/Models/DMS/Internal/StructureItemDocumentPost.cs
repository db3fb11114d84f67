/*
 * Describes one file entry of a v1 document post and renders it as indented text for logs. The
 * constructor fills all five members, each optional. File nests a StructureItemFile whose Base64
 * content travels in the body. ToString(int) lets an enclosing object print the item at its own
 * nesting depth.
 */
using System.Runtime.Serialization;
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// A structure item (file) of a document posted with POST /datev/api/dms/v1/documents.
    /// </summary>
    [DataContract]
    internal class StructureItemDocumentPost
    {
        /// <summary>
        /// Every argument defaults to null, so items can be built with named arguments for just the
        /// fields a post needs.
        /// </summary>
        public StructureItemDocumentPost(string name = default, int? counter = default, int? type = default, int? parentCounter = default, StructureItemFile file = default)
        {
            Name = name;
            Counter = counter;
            Type = type;
            ParentCounter = parentCounter;
            File = file;
        }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "counter", EmitDefaultValue = false)]
        public int? Counter { get; set; }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public int? Type { get; set; }

        [DataMember(Name = "parent_counter", EmitDefaultValue = false)]
        public int? ParentCounter { get; set; }

        [DataMember(Name = "file", EmitDefaultValue = false)]
        public StructureItemFile File { get; set; }

        /// <summary>
        /// Multi-line text of the item, its lines after the first indented by indent spaces; the file
        /// content is given by its length only.
        /// </summary>
        public string ToString(int indent)
        {
            // The pad goes before each inner line and before the closing brace, but not before the
            // first line, which sits at the caller's current column. With indent 4, inner lines
            // start after 6 spaces.
            string pad = new(' ', indent);
            var sb = new StringBuilder();
            sb.Append("class StructureItemDocumentPost {\n");
            sb.Append(pad).Append("  Name: ").Append(Name).Append("\n");
            sb.Append(pad).Append("  Counter: ").Append(Counter).Append("\n");
            sb.Append(pad).Append("  Type: ").Append(Type).Append("\n");
            sb.Append(pad).Append("  ParentCounter: ").Append(ParentCounter).Append("\n");
            // Null-conditional access writes blanks instead of throwing. With File null the line
            // reads "  File: , ,  characters". Only the Base64 length is printed, never the
            // content itself.
            sb.Append(pad).Append("  File: ").Append(File?.CreationDate).Append(", ").Append(File?.LastModificationDate)
                .Append(", ").Append(File?.Content?.Length).Append(" characters\n");
            // The brace ends without a newline, so the caller decides what follows.
            sb.Append(pad).Append('}');
            return sb.ToString();
        }
    }
}
