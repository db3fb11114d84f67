/*
 * Both overloads read release notes from the version API. The single-version overload takes the
 * notes from the last VersionInfo of the matching entry in the full list, returning an empty
 * string on a null response or on any exception. The list overload fetches the full list once,
 * then looks up each requested version's VersionId and fetches that version on its own.
 */
namespace Evdanor.ApiClient;

public static partial class Versions
{
    public static string GetRemoteReleaseNotes(string apiUrl, string version, string apiSuffix, Token token)
    {
        try
        {
            apiUrl += "version" + apiSuffix + "/";
            Request._log = _log;
            var response = (List<Models.Version>?)Request.Response(apiUrl, typeof(List<Models.Version>), Models.RequestMethod.GET, token);
            return response != null ? response.First(v => v.VersionNumber == version).Versioninfos.Last().ReleaseNotes : string.Empty;
        }
        catch (Exception exception)
        {
            _log?.Exception(exception);
            return string.Empty;
        }
    }

    public static string GetRemoteReleaseNotes(string apiUrl, List<string> versions, string apiSuffix, Token token)
    {
        // Notes build up in the order of the versions argument, each followed by
        // Environment.NewLine; for two versions the result is "notesA\nnotesB\n".
        var releaseNotes = string.Empty;
        Request._log = _log;
        // One unknown version number or a failed request discards all notes gathered so far and
        // returns an empty string.
        try
        {
            var versionsResponse = (List<Models.Version>?)Request.Response(apiUrl + "version" + apiSuffix, typeof(List<Models.Version>), Models.RequestMethod.GET, token);
            foreach (var response in versions.Select(version => (Models.Version?)Request.Response(apiUrl + "version" + apiSuffix + "/" + versionsResponse.First(v => v.VersionNumber == version).VersionId, typeof(Models.Version),
                         Models.RequestMethod.GET, token)))
                releaseNotes += response.Versioninfos.Last().ReleaseNotes + Environment.NewLine;
        }
        catch (Exception exception)
        {
            _log?.Exception(exception);
            return string.Empty;
        }

        return releaseNotes;
    }
}
