/*
 * Release data held in public string fields, IsDeleted included.
 */
namespace Evdanor.ApiClient.Models;

public class ReleaseVersion
{
    public string Id;

    public string VersionId;

    public string UpdateUrl;

    public string ReleaseNotes;

    public string IsDeleted;

    public string Version;
}
