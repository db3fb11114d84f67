namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public
{
    /// <summary>
    /// Folder (Ordner) of a DMS document.
    /// </summary>
    public class DocumentFolder
    {
        public string Name { get; set; }

        public int? Id { get; set; }

        public DocumentFolder()
        {
        }

        public DocumentFolder(int? id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString()
        {
            return $"DocumentFolder - Id: '{Id}', Name: '{Name}'";
        }
    }
}
