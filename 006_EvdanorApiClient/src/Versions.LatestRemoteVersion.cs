// ReSharper disable once CheckNamespace
namespace Evdanor.ApiClient;

public static partial class Versions
{
    /// <summary>
    /// Get the latest remote version
    /// </summary>
    public static string GetLatestRemoteVersion(string apiUrl, string apiSuffix, Token token)
    {
        // A failure, such as a null or empty response or a null link in the chain below, is caught
        // and logged, and the method returns an empty string.
        try
        {
            // The suffix is appended directly, so apiUrl needs its own trailing separator; "api/"
            // with an empty suffix becomes "api/version".
            apiUrl += "version" + apiSuffix;
            // Request's logger is a shared static, so it is reassigned on each call to follow the
            // current Versions._log.
            Request._log = _log;
            var response = (List<Models.Version>?)Request.Response(apiUrl, typeof(List<Models.Version>), Models.RequestMethod.GET, token);
            // Takes the last list entry, then its last VersionInfo, then that info's Version
            // back-reference, and returns its VersionNumber.
            return response.Last().Versioninfos.Last().Version.VersionNumber;
        }
        catch (Exception exception)
        {
            _log?.Exception(exception);
            return string.Empty;
        }
    }

    /// <summary>
    /// Get the latest remote Version
    /// </summary>
    public static string GetLatestRemoteVersion(string apiUrl, string apiSuffix, Token token, string membership)
    {
        try
        {
            apiUrl += "version" + apiSuffix;
            Request._log = _log;
            var response = (List<Models.Version>?)Request.Response(apiUrl, typeof(List<Models.Version>), Models.RequestMethod.GET, token);
            switch (membership)
            {
                case "Beta":
                    return response.Last().Versioninfos.Last().Version.VersionNumber;
                case "Update":
                    return response.Last(v => System.Version.Parse(v.VersionNumber).Revision == 0).VersionNumber;
                case "Stable":
                default:
                    return response.Last(v => System.Version.Parse(v.VersionNumber).Revision == 0).VersionNumber;
            }
        }
        catch (Exception exception)
        {
            _log?.Exception(exception);
            return string.Empty;
        }
    }
}
