namespace Evdanor.Datev.DesktopAPIs.Models.SCIM.Public
{
    /// <summary>
    /// A DATEV group as handed to callers.
    /// </summary>
    public class DatevGroup
    {
        public DatevGroup(string id = default, string displayName = default)
        {
            Id = id;
            DisplayName = displayName;
        }

        public string Id { get; set; }

        public string DisplayName { get; set; }
    }
}
