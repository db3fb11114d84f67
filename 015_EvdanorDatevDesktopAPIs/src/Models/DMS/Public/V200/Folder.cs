/*
 * Holds a folder id, a name and its list of Register entries. All three constructors require id
 * and throw InvalidDataException when it is null. Only the (id, name) constructor creates an empty
 * Registers list; the other two store whatever list is passed, null included, and the (registers,
 * id) one leaves Name null. Name has a private setter, so once the object exists no outside code
 * can change it.
 */
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    public class Folder
    {
        public Folder(
            int? id = default(int?),
            string? name = default(string?)
        )
        {
            // to ensure "id" is required (not null)
            if (id == null)
            {
                throw new InvalidDataException("id is a required property for Folder and cannot be null");
            }
            this.Id = id;
            this.Name = name;
            // Starting with an empty list lets callers add registers at once without a null check,
            // which holds only for this constructor.
            Registers = new List<Register>();
        }

        public Folder(
            List<Register>? registers = default(List<Register>?),
            int? id = default(int?)
        )
        {
            // to ensure "id" is required (not null)
            if (id == null)
            {
                throw new InvalidDataException("id is a required property for Folder and cannot be null");
            }
            this.Id = id;
            this.Registers = registers;
        }

        public Folder(int? id = default(int?), string? name = default(string?), List<Register>? registers = default(List<Register>?))
        {
            if (id == null)
            {
                throw new InvalidDataException("id is a required property for Folder and cannot be null");
            }
            Id = id;
            Name = name;
            Registers = registers;
        }

        public string? Name { get; private set; }

        public List<Register>? Registers { get; set; }
        public int? Id { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Folder {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            // List<T> does not override ToString, so this prints the list's type name, not the
            // registers in it.
            sb.Append("  Registers: ").Append(Registers).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
