/*
 * Identifies a secure area by a string id, which the constructor rejects with InvalidDataException
 * when it is null. Name is set afterwards through its setter. The Id setter stays public, so the
 * id can still be replaced after construction.
 */
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    public class SecureArea
    {
        public SecureArea(
            string? id = default
        )
        {
            // to ensure "id" is required (not null)
            if (id == null)
            {
                throw new InvalidDataException("id is a required property for SecureArea and cannot be null");
            }
            this.Id = id;
        }

        public string? Name { get; set; }
        public string? Id { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class SecureArea {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
