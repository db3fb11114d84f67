namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public
{
    /// <summary>
    /// State (Belegstatus) of the DMS v1.2 API and the document classes it is valid for.
    /// </summary>
    public class DocumentState
    {
        public int? Id { get; set; }

        public string Description { get; set; }

        public List<Class> ValidDocumentClasses { get; set; }

        public DocumentState(int? id, string description)
        {
            Id = id;
            Description = description;
            ValidDocumentClasses = new List<Class>();
        }
    }
}
