/*
 * Holds an order's number, name, creation and assessment years and id, all nullable. Unlike
 * ModelClass, SecureArea and User, the constructor takes a null id without complaint, so new
 * Order() is valid. Every other property starts null and is filled through its setter.
 */
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    public class Order
    {
        public Order(
            int? id = default
        )
        {
            this.Id = id;
        }

        public int? AssessmentYear { get; set; }

        public int? CreationYear { get; set; }

        public string? Name { get; set; }

        public int? Number { get; set; }

        public int? Id { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Order {\n");
            sb.Append("  AssessmentYear: ").Append(AssessmentYear).Append("\n");
            sb.Append("  CreationYear: ").Append(CreationYear).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Number: ").Append(Number).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
