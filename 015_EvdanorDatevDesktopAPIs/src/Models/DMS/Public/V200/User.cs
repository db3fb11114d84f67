/*
 * Holds a Guid id with a name and two flags, IsDeleted and IsUserGroup. The constructor throws
 * InvalidDataException when id is null. The name and flags are not constructor parameters and stay
 * null until they are assigned, so a freshly built User prints empty values for them in ToString.
 */
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    public class User
    {
        public User(
            Guid? id = default
        )
        {
            // to ensure "id" is required (not null)
            if (id == null)
            {
                throw new InvalidDataException("id is a required property for User and cannot be null");
            }
            this.Id = id;
        }

        public string? Name { get; set; }

        public bool? IsDeleted { get; set; }

        public bool? IsUserGroup { get; set; }

        public Guid? Id { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class User {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  IsDeleted: ").Append(IsDeleted).Append("\n");
            sb.Append("  IsUserGroup: ").Append(IsUserGroup).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
