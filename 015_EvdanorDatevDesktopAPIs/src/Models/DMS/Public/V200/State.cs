/*
 * Describes a state with a string id, a name and the document classes it is valid for. The
 * constructor requires the class list to be non-null and throws InvalidDataException otherwise. It
 * accepts an empty list, and because the list is List<int?> its entries may be null. Id has a
 * private setter, so it is fixed at construction. ToString prints the list's type name rather than
 * its items.
 */
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    public class State
    {
        public State(
            string? id = default,
            string? name = default,
            List<int?>? validDocumentClasses = default
            )
        {
            // to ensure "validDocumentClasses" is required (not null)
            if (validDocumentClasses == null)
            {
                throw new InvalidDataException("validDocumentClasses is a required property for State and cannot be null");
            }
            Id = id;
            ValidDocumentClasses = validDocumentClasses;
            Name = name;
        }

        public string? Name { get; set; }

        public List<int?>? ValidDocumentClasses { get; set; }
        public string? Id { get; private set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class State {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  ValidDocumentClasses: ").Append(ValidDocumentClasses).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
