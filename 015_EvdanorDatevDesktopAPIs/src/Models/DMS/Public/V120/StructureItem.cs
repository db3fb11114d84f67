/*
 * Describes one structure entry that carries a Stream and requires its name, type and stream at
 * construction. The only constructor checks them in that order and throws InvalidDataException on
 * the first null one, so new StructureItem() fails with the name message, and a valid name with a
 * null type fails with the type message. Counter, ParentCounter, DocumentLink, FileId and Id are
 * never set by the constructor and stay null until assigned; the setters do no checking, so the
 * three required values can be set to null later.
 */
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V120
{
    public class StructureItem
    {
        public StructureItem(string? name = default, int? type = default, Stream? _file = default)
        {
            // to ensure "name" is required (not null)
            if (name == null)
            {
                throw new InvalidDataException("name is a required property for StructureItem and cannot be null");
            }
            this.Name = name;
            // to ensure "type" is required (not null)
            if (type == null)
            {
                throw new InvalidDataException("type is a required property for StructureItem and cannot be null");
            }
            this.Type = type;
            // to ensure "_file" is required (not null)
            if (_file == null)
            {
                throw new InvalidDataException("_file is a required property for StructureItem and cannot be null");
            }
            this._File = _file;
        }

        public string? Name { get; set; }
        public int? Counter { get; set; }

        public int? Type { get; set; }

        public int? ParentCounter { get; set; }

        public string? DocumentLink { get; set; }

        public int? FileId { get; set; }

        /// <summary>
        /// Holds the stream reference as passed in; this class never reads, rewinds or disposes it.
        /// </summary>
        public Stream? _File { get; set; }

        public int? Id { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class StructureItem {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Counter: ").Append(Counter).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  ParentCounter: ").Append(ParentCounter).Append("\n");
            sb.Append("  DocumentLink: ").Append(DocumentLink).Append("\n");
            sb.Append("  FileId: ").Append(FileId).Append("\n");
            // For the standard stream types, ToString yields the type name, so this line shows the
            // stream's type name and not its contents, and the stream's position is left
            // untouched.
            sb.Append("  _File: ").Append(_File).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
