/*
 * Wraps a required int id plus an optional name. The constructor throws InvalidDataException when
 * id is null. Name is not a constructor parameter, so it stays null until it is set, and ToString
 * then prints an empty Name line.
 */
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    public class ModelClass
    {
        public ModelClass(
            int? id = default
        )
        {
            // to ensure "id" is required (not null)
            if (id == null)
            {
                throw new InvalidDataException("id is a required property for ModelClass and cannot be null");
            }
            this.Id = id;
        }

        public string? Name { get; set; }

        public int? Id { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ModelClass {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
