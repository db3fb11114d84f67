namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    /// <summary>
    /// A DMS domain with its folders and registers.
    /// </summary>
    public class Domain
    {
        public Domain(int? id = default, string name = default, bool? isSelected = default)
        {
            Id = id;
            Name = name;
            IsSelected = isSelected;
            Folder = new List<Folder>();
        }

        public int? Id { get; set; }

        public string Name { get; set; }

        public bool? IsSelected { get; set; }

        public CorrespondencePartner CorrespondencePartner { get; set; }

        public List<Folder> Folder { get; set; }
    }
}
