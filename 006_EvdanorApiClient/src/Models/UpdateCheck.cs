/*
 * Update-check result tree: UpdateCheckInfo holds applications, each UpdateCheckApplication holds
 * its version entries, and each UpdateCheckVersionInfo carries a System.Version with download and
 * info URIs. The constructors start both lists empty, so a freshly built object can be iterated
 * without a null check.
 */
namespace Evdanor.ApiClient.Models;

public class UpdateCheckInfo
{
    public List<UpdateCheckApplication> Applications { get; set; }

    public UpdateCheckInfo()
    {
        Applications = [];
    }
}

public class UpdateCheckApplication
{
    public string ApplicationName { get; set; }
    public List<UpdateCheckVersionInfo> VersionInfos { get; set; }

    public UpdateCheckApplication()
    {
        VersionInfos = [];
    }
}

public class UpdateCheckVersionInfo
{
    public string Name { get; set; }
    public string Description { get; set; }
    public System.Version Version { get; set; }
    public Uri DownloadUrl { get; set; }
    public Uri InfoUrl { get; set; }

    public UpdateCheckVersionInfo()
    {
    }

    public UpdateCheckVersionInfo(string name, string description, System.Version version, Uri downloadUrl, Uri infoUrl)
    {
        Name = name;
        Description = description;
        Version = version;
        DownloadUrl = downloadUrl;
        InfoUrl = infoUrl;
    }
}
