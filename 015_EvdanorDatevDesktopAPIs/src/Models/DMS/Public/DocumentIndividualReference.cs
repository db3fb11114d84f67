namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public
{
    /// <summary>
    /// Individual reference (Individueller Bezug) of a DMS document.
    /// </summary>
    public class DocumentIndividualReference
    {
        public string Name { get; set; }

        public int? Id { get; set; }

        public DocumentIndividualReference()
        {
        }

        public DocumentIndividualReference(int? id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString()
        {
            return $"DocumentIndividualReference - Id: '{Id}', Name: '{Name}'";
        }
    }
}
