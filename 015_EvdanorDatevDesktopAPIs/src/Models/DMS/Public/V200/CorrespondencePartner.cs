namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    /// <summary>
    /// How a domain links its documents to correspondence partners.
    /// </summary>
    public class CorrespondencePartner
    {
        public CorrespondencePartner(string domain = default, string link = default)
        {
            Domain = domain;
            Link = link;
        }

        public string Domain { get; set; }

        public string Link { get; set; }
    }
}
