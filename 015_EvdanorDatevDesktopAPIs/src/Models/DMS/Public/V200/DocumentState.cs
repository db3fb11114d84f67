namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    /// <summary>
    /// State (Belegstatus) of a document.
    /// </summary>
    public class DocumentState
    {
        public DocumentState(string id = default)
        {
            Id = id;
        }

        public string Name { get; set; }

        public string Id { get; set; }
    }
}
