/*
 * Downloads support-download dependency information and caches it for lookup by package. The query
 * methods first call EnsureLoaded, which runs TryDownloadAndParseJson only while the loaded flag
 * is unset, using a double-checked lock. The flag is set in a finally block, so a failed first
 * load is not retried by the queries and they see an empty list. The two AI setup methods download
 * and parse on every call and return their result directly.
 */
using Evdanor.ApiClient.Interfaces;
using Evdanor.Helper.Components;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Models.Models.Api;
using Evdanor.Models.Models.Ki;

namespace Evdanor.ApiClient
{
    public class EvdanorSupportDownloads : SupportDownloadsBase, IEvdanorSupportDownloads
    {
        #region Private Fields

        private const string DEBUG_JSON_FILE_SUPPORT_DOWNLOADS = @"C:\Evdanor\debug\downloads.json";
        private const string DEBUG_JSON_FILE_KI_OSIRIS_VERSIONS = @"C:\Evdanor\debug\predictVersions2.json";
        private const string DEBUG_JSON_FILE_KI_RA_VERSIONS = @"C:\Evdanor\debug\raVersions.json";

        private readonly ILogger _log;

        private List<DependencyInfo>? _dependencyInfos;
        private OsirisSetup? _osirisSetup;
        private RaSetup? _raSetup;

        /// <summary>
        /// Read outside the lock as a fast path in EnsureLoaded and set only in the finally block
        /// of TryDownloadAndParseJson.
        /// </summary>
        private bool _isInitialized;
        private readonly object _initLock = new();

        private static IEnumerable<string> JsonAvailableDownloadsUrls =>
                    [
                        @"https://api.vendor.example/dependencies/v3/dependencies.json",
                        @"https://support.vendor.example/evdanor.kanzlei/v3/downloads.json"
                    ];

        private static string KiOsirisJson =>
                    @"https://support.vendor.example/static/kiSetup/predictVersions2.json";
        private static string KiRaJson =>
                    @"https://support.vendor.example/static/kiSetup/raVersions-sb.4.14.json";

        #endregion

        #region Constructors
        public EvdanorSupportDownloads(ILogger logger)
            : base(logger)
        {
            _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
        }

        protected EvdanorSupportDownloads(ILogger logger, IJsonHelper jsonHelper, IFileWrapper fileWrapper) : base(logger, jsonHelper, fileWrapper)
        {
            _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The second check inside the lock stops a thread that waited on the lock from loading
        /// again after another thread has finished.
        /// </summary>
        private void EnsureLoaded()
        {
            if (_isInitialized)
                return;

            lock (_initLock)
            {
                if (_isInitialized)
                    return;

                TryDownloadAndParseJson();
            }
        }

        /// <summary>
        /// Being public, it can be called directly to reload, and that replaces the list whatever
        /// the loaded flag says.
        /// </summary>
        public bool TryDownloadAndParseJson()
        {
            try
            {
                bool isReadSuccessfull = base.ReadJsonFile(JsonAvailableDownloadsUrls, DEBUG_JSON_FILE_SUPPORT_DOWNLOADS, out string jsonString, out Dependency? downloads);
                // On a failed read an empty Dependency takes the place of the output, and the
                // null-conditional also covers a successful read that produced null, so the list
                // ends up empty rather than null.
                Dependency? download = isReadSuccessfull ? downloads : new();
                _dependencyInfos = download?.DependencyInfos ?? [];
                return isReadSuccessfull;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
            finally
            {
                // Runs even after a caught exception. If ReadJsonFile threw, the list stays null,
                // and the queries then return an empty list, a default DependencyInfo or false.
                _isInitialized = true;
            }
        }

        public OsirisSetup? TryDownloadAndParseKiOsirisJson()
        {
            try
            {
                bool isReadSuccessfull = base.ReadJsonFile([KiOsirisJson], DEBUG_JSON_FILE_KI_OSIRIS_VERSIONS, out string jsonString, out OsirisSetup? downloads);
                // A failed read returns a new, empty OsirisSetup, while an exception returns null,
                // so callers can tell the two cases apart.
                OsirisSetup? osirisSetup = isReadSuccessfull ? downloads : new();

                _osirisSetup = osirisSetup;
                return _osirisSetup;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return default;
            }
        }

        public RaSetup? TryDownloadAndParseKiRaJson()
        {
            try
            {
                bool isReadSuccessfull = base.ReadJsonFile([KiRaJson], DEBUG_JSON_FILE_KI_RA_VERSIONS, out string jsonString, out RaSetup? downloads);
                // Follows the same pattern as the Osiris method: an empty RaSetup on a failed read
                // and null on an exception.
                RaSetup? raSetup = isReadSuccessfull ? downloads : new();

                _raSetup = raSetup;
                return _raSetup;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return default;
            }
        }

        public List<DependencyInfo> GetAvailableDownloads()
        {
            EnsureLoaded();
            return _dependencyInfos ?? [];
        }

        public DependencyInfo GetAvailableDownload(Packages package)
        {
            EnsureLoaded();
            // Packages are matched by the enum member's name through ToString. When nothing
            // matches, or the list is null, a new DependencyInfo is returned instead of null.
            return _dependencyInfos?.FirstOrDefault(f => f.Name == package.ToString())
                ?? new DependencyInfo();
        }
        
        public bool TryGetAvailableDownload(Packages package, out DependencyInfo? dependencyInfo)
        {
            EnsureLoaded();

            // Preset so that the out value is a non-null empty instance when the list is null.
            // After a search that finds nothing it becomes null and the method returns false.
            dependencyInfo = new DependencyInfo();

            if (_dependencyInfos == null)
                return false;

            dependencyInfo = _dependencyInfos
                .FirstOrDefault(f => f.Name == package.ToString());

            return dependencyInfo != null;
        }
        #endregion
    }
}
