namespace Evdanor.ApiClient.Models;

public class Version
{
    public int VersionId { get; set; }
    public string VersionNumber { get; set; }
    public bool IsDeleted { get; set; }

    //virtual is for thee entity framework
    public virtual ICollection<VersionInfo> Versioninfos { get; set; }
}
