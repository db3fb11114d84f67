namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    /// <summary>
    /// Employee (Mitarbeiter) of a document.
    /// </summary>
    public class Employee
    {
        public Employee(int? id = default)
        {
            Id = id;
        }

        public string Name { get; set; }

        public bool? IsActive { get; set; }

        public int? Id { get; set; }
    }
}
