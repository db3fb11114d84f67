/*
 * Public view of a document class as an id and a name, with constructors for empty and filled
 * instances and a readable ToString.
 */
namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public
{
    /// <summary>
    /// Document class of a DMS document.
    /// </summary>
    public class Class
    {
        public string Name { get; set; }

        public int? Id { get; set; }

        public Class()
        {
        }

        public Class(int? id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString()
        {
            // Null members print as empty quotes, so new Class() gives "Class - Id: '', Name: ''".
            return $"Class - Id: '{Id}', Name: '{Name}'";
        }
    }
}
