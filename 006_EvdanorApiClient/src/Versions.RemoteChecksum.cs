/*
 * Fetches the full version list and returns the checksum from the last VersionInfo of the entry
 * whose VersionNumber equals version exactly. A null response gives an empty string. A missing
 * match makes First throw, which is logged and also gives an empty string.
 */
namespace Evdanor.ApiClient;

public static partial class Versions
{
    public static string GetRemoteChecksum(string apiUrl, string version, string apiSuffix, Token token)
    {
        try
        {
            // Unlike the list queries in Versions.cs, this URL ends with "/".
            apiUrl += "version" + apiSuffix + "/";
            Request._log = _log;
            var response = (List<Models.Version>?)Request.Response(apiUrl, typeof(List<Models.Version>), Models.RequestMethod.GET, token);
            return response != null ? response.First(v => v.VersionNumber == version).Versioninfos.Last().Checksum : string.Empty;
        }
        catch (Exception exception)
        {
            _log?.Exception(exception);
            return string.Empty;
        }
    }
}
