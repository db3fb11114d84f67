/*
 * Checks for application updates against a versions JSON that IJsonHelper downloads from a list of
 * candidate URLs built from two settable base URLs. Every public query downloads and parses again,
 * and nothing is cached. For a named application, its listed versions are compared with a local
 * System.Version to report whether a newer one exists.
 */
using Evdanor.ApiClient.Interfaces;
using Evdanor.ApiClient.Models;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Version = System.Version;

namespace Evdanor.ApiClient
{
    public class EvdanorSupportVersions : IEvdanorSupportVersions
    {
        #region Private Fields

        private readonly ILogger _log;
        private readonly IJsonHelper _jsonHelper;
        /// <summary>
        /// Rebuilt on every access, so changes to SupportBaseUrl or ApiBaseUrl apply to the next
        /// download. The support URL comes first in the list.
        /// </summary>
        private IEnumerable<string> JsonAvailableVersionsUrls
        {
            get
            {
                return [
                        SupportBaseUrl + @"/static/updateCheck/versions.json",
                        ApiBaseUrl + @"/dependencies/updateCheck/versions.json"
                        ];
            }
        }

        #endregion Private Fields

        /// <summary>
        /// The paths appended here start with "/", so a base URL with a trailing slash would
        /// produce a double slash.
        /// </summary>
        public string SupportBaseUrl { get; set; } = @"https://support.vendor.example";
        public string ApiBaseUrl { get; set; } = @"https://api.vendor.example";

        #region Constructors

        public EvdanorSupportVersions(ILogger logger, IJsonHelper jsonHelper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _jsonHelper = jsonHelper ?? throw new Exception("IJsonHelper not initialized!");
        }

        #endregion Constructors

        #region Public Methods

        public UpdateCheckInfo? CheckUpdates()
        {
            return DownloadVersionInfo();
        }

        public UpdateCheckApplication? CheckUpdates(string applicationName)
        {
            return DownloadVersionInfo()?.Applications?
                .FirstOrDefault(app => app.ApplicationName == applicationName);
        }

        /// <summary>
        /// The name must match exactly. A failed download or parse, or no matching application,
        /// gives false with a null lastVersion.
        /// </summary>
        public bool IsNewVersionAvailable(Version localVersion, string applicationName, out UpdateCheckVersionInfo? lastVersion)
        {
            UpdateCheckApplication? app = DownloadVersionInfo()?.Applications?
                .FirstOrDefault(app => app.ApplicationName == applicationName);

            if (app != null)
            {
                return IsNewVersionAvailable(localVersion, app.VersionInfos, out lastVersion);
            }

            lastVersion = null;
            return false;
        }

        /// <summary>
        /// lastVersion ends as the last entry, in list order, that is newer than localVersion. For
        /// example, local 1.0 with [1.2, 2.0, 1.5] gives true and 1.5. An empty list gives false
        /// and null.
        /// </summary>
        public bool IsNewVersionAvailable(Version localVersion, List<UpdateCheckVersionInfo> availableVersions, out UpdateCheckVersionInfo? lastVersion)
        {
            bool isVersionAvailable = false;
            lastVersion = null;

            foreach (UpdateCheckVersionInfo checkVersionInfo in availableVersions)
            {
                if (checkVersionInfo.Version > localVersion)
                {
                    isVersionAvailable = true;
                    lastVersion = checkVersionInfo;
                }
            }

            return isVersionAvailable;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// A failed download is logged and gives null, while a parse that yields null is returned
        /// without logging.
        /// </summary>
        private UpdateCheckInfo? DownloadVersionInfo()
        {
            if (_jsonHelper.TryDownloadJson(JsonAvailableVersionsUrls, out string jsonString))
            {
                return _jsonHelper.TryParseJson<UpdateCheckInfo>(jsonString);
            }

            _log.Error("DownloadVersionInfo failed");
            return null;
        }

        #endregion Private Methods
    }
}
