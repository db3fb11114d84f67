namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public
{
    /// <summary>
    /// Domain (Dokumentenbereich) of a DMS document.
    /// </summary>
    public class DocumentDomain
    {
        public string Name { get; set; }

        public int? Id { get; set; }

        public DocumentDomain()
        {
        }

        public DocumentDomain(int? id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString()
        {
            return $"DocumentDomain - Id: '{Id}', Name: '{Name}'";
        }
    }
}
