namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    /// <summary>
    /// Property template of a document and its supplement text.
    /// </summary>
    public class DocumentPropertyTemplates
    {
        public DocumentPropertyTemplates(string supplement = default, int? id = default)
        {
            Supplement = supplement;
            Id = id;
        }

        public string Name { get; set; }

        public string Supplement { get; set; }

        public int? Id { get; set; }
    }
}
