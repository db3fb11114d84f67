/*
 * Returns the versions listed after localVersion, in list order, using exact string matches. For
 * example, ["1.0","1.1","1.2"] with "1.1" gives ["1.2"]. An empty list or an absent localVersion
 * gives an empty list, and with duplicates IndexOf uses the first occurrence.
 */
namespace Evdanor.ApiClient;

public static partial class Versions
{
    /// <summary>
    /// Get all versions that need to be updated
    /// </summary>
    public static List<string> GetVersionsToUpdate(List<string> versions, string localVersion)
    {
        var updateVersions = new List<string>();
        if (versions.Count == 0)
            return updateVersions;

        if (!versions.Contains(localVersion))
            return updateVersions;

        var currentIndex = versions.IndexOf(localVersion) + 1;
        for (var i = currentIndex; i < versions.Count; i++) updateVersions.Add(versions[i]);

        return updateVersions;
    }
}
