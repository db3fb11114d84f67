/*
 * Release details for one version: update URL, notes and checksum. Version links back to the
 * owning Version's Versioninfos collection.
 */
namespace Evdanor.ApiClient.Models;

public class VersionInfo
{
    public int VersioninfoId { get; set; }
    public string UpdateUrl { get; set; }
    public string ReleaseNotes { get; set; }
    public string Checksum { get; set; }
    public bool IsDeleted { get; set; }

    // virtual is for thee entity framework
    public virtual Version Version { get; set; }
}
