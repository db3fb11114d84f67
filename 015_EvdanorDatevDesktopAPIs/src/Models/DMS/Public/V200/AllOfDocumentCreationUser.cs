namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    /// <summary>
    /// The user who created a document.
    /// </summary>
    public class AllOfDocumentCreationUser
    {
        public AllOfDocumentCreationUser(Guid? id = default)
        {
            Id = id;
        }

        public string Name { get; set; }

        public bool? IsDeleted { get; set; }

        public bool? IsUserGroup { get; set; }

        public Guid? Id { get; set; }
    }
}
