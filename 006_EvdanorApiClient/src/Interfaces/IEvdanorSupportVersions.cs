/*
 * Contract for update checks: compare a local System.Version with available versions per
 * application name, or return all applications' version information.
 */
using Evdanor.ApiClient.Models;

namespace Evdanor.ApiClient.Interfaces;

public interface IEvdanorSupportVersions
{
     bool IsNewVersionAvailable(System.Version localVersion, string applicationName, out UpdateCheckVersionInfo lastVersion);
     bool IsNewVersionAvailable(System.Version localVersion, List<UpdateCheckVersionInfo> availableVersions, out UpdateCheckVersionInfo lastVersion);
     UpdateCheckInfo CheckUpdates();
     UpdateCheckApplication CheckUpdates(string applicationName);
}
