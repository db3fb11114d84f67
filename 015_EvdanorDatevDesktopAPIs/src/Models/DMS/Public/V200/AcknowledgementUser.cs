namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    /// <summary>
    /// A user who acknowledged a document.
    /// </summary>
    public class AcknowledgementUser
    {
        public AcknowledgementUser(DateTime removedAcknowledgement = default, DateTime acknowledged = default, Guid id = default)
        {
            RemovedAcknowledgement = removedAcknowledgement;
            Acknowledged = acknowledged;
            Id = id;
        }

        public DateTime RemovedAcknowledgement { get; set; }

        public DateTime Acknowledged { get; set; }

        public string Name { get; set; }

        public bool IsDeleted { get; set; }

        public Guid Id { get; set; }
    }
}
