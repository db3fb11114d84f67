// ReSharper disable once CheckNamespace
namespace Evdanor.ApiClient;

public static partial class Versions
{
    /// <summary>
    /// Get all remote versions
    /// </summary>
    public static List<string> GetAllRemoteVersions(string apiUrl, string apiSuffix, Token token)
    {
        // Any exception, including a null response, is logged and gives an empty list.
        try
        {
            apiUrl += "version" + apiSuffix;
            Request._log = _log;
            var versions = (List<Models.Version>?)Request.Response(apiUrl, typeof(List<Models.Version>), Models.RequestMethod.GET, token);
            // Keeps the server's order and returns only the VersionNumber strings.
            return versions.Select(v => v.VersionNumber).ToList();
        }
        catch (Exception exception)
        {
            _log?.Exception(exception);
            return [];
        }
    }

    /// <summary>
    /// Get all remote versions
    /// </summary>
    public static List<string> GetAllRemoteVersions(string apiUrl, string apiSuffix, Token token, string groupMembership)
    {
        try
        {
            apiUrl += "version" + apiSuffix;
            Request._log = _log;
            var versions = (List<Models.Version>?)Request.Response(apiUrl, typeof(List<Models.Version>), Models.RequestMethod.GET, token);

            // The match is exact and case-sensitive: only "Beta" gets the full list, and any other
            // value is cut off after the last stable entry.
            if (groupMembership == "Beta") return versions.Select(v => v.VersionNumber).ToList();
            // An entry is stable when its fourth part is 0. A number that fails to parse throws,
            // and the catch then returns an empty list.
            var indexOfLastStable = versions.FindLastIndex(v => System.Version.Parse(v.VersionNumber).Revision == 0);
            return versions.GetRange(0, indexOfLastStable + 1).Select(v => v.VersionNumber).ToList();
        }
        catch (Exception exception)
        {
            _log?.Exception(exception);
            return [];
        }
    }
}
