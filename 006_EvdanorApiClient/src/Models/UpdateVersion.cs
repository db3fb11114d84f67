/*
 * Version number with lists of devices and version info strings.
 */
namespace Evdanor.ApiClient.Models;

public class UpdateVersion
{
    public string VersionNumber { get; set; }
    public List<string> Devices { get; set; }
    public List<string> VersionInfos { get; set; }
}
