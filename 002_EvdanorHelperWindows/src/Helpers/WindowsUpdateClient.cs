/*
 * Wraps the Windows Update Agent through Vanara to find, download and install updates, optionally
 * narrowed to one KB article. Init must run first, because it creates the searcher, downloader and
 * installer that every later call uses. Search fills an install list, a download list holding the
 * matches not yet on disk, and a commit flag that is set when any match reports a required reboot.
 * Download then fetches only the download list, and Install hands the install list to the
 * installer and may commit. The lists and the flag are only ever added to, so repeated Search
 * calls build on earlier results.
 */
using Microsoft.Win32;
using Evdanor.Helper.Windows.Interfaces;
using Evdanor.Helper.Windows.Models.WindowsUpdates;
using Evdanor.Logging.Interfaces;
using System.Runtime.InteropServices;
using Vanara.Collections;
using Vanara.PInvoke;
using Vanara.WindowsUpdate;

using WUApi = Vanara.PInvoke.WUApi;

namespace Evdanor.Helper.Windows.Helpers
{
    /// <summary>
    /// Holds its state between calls, so one instance should go through Init, Search, Download and
    /// Install in that order. Search, Download and Install fail on null fields if Init was skipped.
    /// </summary>
    public class WindowsUpdateClient : IWindowsUpdateClient
    {
        private readonly ILogger _log;
        private UpdateSearcher _updateSearcher;
        private UpdateDownloader _updateDownloader;
        /// <summary>
        /// Typed as IUpdateInstaller4 rather than the Vanara wrapper because Install needs Commit,
        /// which this interface exposes.
        /// </summary>
        private Vanara.PInvoke.WUApi.IUpdateInstaller4 _updateInstaller;
        /// <summary>
        /// When non-empty, ProcessSearchResults keeps only updates whose KB article IDs or title
        /// match this value, and SearchInternal may retry against a second service. Null or empty
        /// means every search result is kept.
        /// </summary>
        public string KbFilter { get; set; }
        /// <summary>
        /// Counts the updates gathered so far for installation, so it reads zero until Search has
        /// run and found matches.
        /// </summary>
        public int MatchedUpdatesCount => _updatesToInstall.Count;
        /// <summary>
        /// Every kept update goes here, downloaded or not. Install passes its underlying COM
        /// collection straight to the installer.
        /// </summary>
        private readonly UpdateCollection _updatesToInstall = new UpdateCollection();
        /// <summary>
        /// Subset of the install list holding only updates whose IsDownloaded was false when found.
        /// DownloadInternal fetches just these, so updates already on disk are not fetched again.
        /// </summary>
        private List<Update> _updatesToDownload = new List<Update>();
        /// <summary>
        /// Set by any kept update whose RebootRequired is true. Install then commits even when the
        /// installation result itself reports no reboot.
        /// </summary>
        private bool _runCommit = false;

        public WindowsUpdateClient(ILogger log)
        {
            _log = log;
        }

        /// <summary>
        /// Set up the update tools: searcher, downloader and installer.
        /// </summary>
        public void Init()
        {
            _updateSearcher = new UpdateSearcher();
            _updateDownloader = new UpdateDownloader()
            {
                ClientApplicationID = "Evdanor.WindowsUpdatesInstaller"
            };
            // Cast to IUpdateInstaller4 so that the AllowSourcePrompts,
            // AttemptCloseAppsIfNecessary, ForceQuiet and Commit members used later are reachable.
            _updateInstaller = (Vanara.PInvoke.WUApi.IUpdateInstaller4)new Vanara.PInvoke.WUApi.UpdateInstallerClass();
        }
        /// <summary>
        /// Set up the update tools and configure the installer options.
        /// </summary>
        public void Init(bool installerAllowSourcePrompts, bool installerAttemptCloseAppsIfNecessary, bool installerForceQuiet)
        {
            // Runs the plain Init first, so _updateInstaller exists before the three options below
            // are written to it.
            Init();
            _updateInstaller.AllowSourcePrompts = installerAllowSourcePrompts;
            _log.Debug($"UpdateInstaller.AllowSourcePrompts: {installerAllowSourcePrompts}");
            _updateInstaller.AttemptCloseAppsIfNecessary = installerAttemptCloseAppsIfNecessary;
            _log.Debug($"UpdateInstaller.AttemptCloseAppsIfNecessary: {installerAttemptCloseAppsIfNecessary}");
            _updateInstaller.ForceQuiet = installerForceQuiet;
            _log.Debug($"UpdateInstaller.ForceQuiet: {installerForceQuiet}");
        }

        /// <summary> log the versions of the Windows Update Agent </summary>
        public void DetectWua()
        {
            _log.Info("== Detect Windows Update Agent ...");
            var wua = new WUApi.WindowsUpdateAgentInfoClass();
            // Each version is read from a fresh WindowsUpdateAgentInfo instance. The values are
            // only logged and change no state here.
            var wuaVersionApi = new WindowsUpdateAgentInfo().ApiVersion;
            var wuaVersionProduct = new WindowsUpdateAgentInfo().ProductVersion;
            _log.Debug($"-- apiVersion:     {wuaVersionApi}");
            _log.Debug($"-- productVersion: {wuaVersionProduct}");
        }

        /// <summary> check for available/pending updates </summary>
        public bool Search(out WindowsUpdatesCheckResult windowsUpdatesCheckResult)
        {
            // Fills the install and download lists first, so the result object below is built from
            // every update gathered so far, including those from earlier calls.
            SearchInternal();
            windowsUpdatesCheckResult = new WindowsUpdatesCheckResult
            {
                WindowsUpdates = _updatesToInstall.Select(u =>
                   new WindowsUpdateInfo()
                   {
                       Title = u.Title,
                       IsDownloaded = u.IsDownloaded,
                       IsMandatory = u.IsMandatory,
                       MaxDownloadSize = (long)u.MaxDownloadSize
                   }).ToList()
            };
            // True means at least one update is queued for installation. The out result carries
            // the same entries either way, mapped to title, download state, mandatory flag and
            // size.
            return _updatesToInstall.Count > 0;
        }

        private void SearchInternal()
        {
            _log.Info("== Search for Updates ...");
            // An exception from this first search is not caught here and reaches the caller of
            // Search.
            var searchResult = _updateSearcher.Search("");
            _log.Debug($"-> found {searchResult.Updates.Count} updates.");
            
            ProcessSearchResults(searchResult);
            
            // If KB filter is specified and we have no results, try with Microsoft Update
            if (!string.IsNullOrEmpty(KbFilter) && _updatesToInstall.Count == 0)
            {
                // Reached only when a KB filter is set and nothing has matched yet, including
                // matches from earlier Search calls. An unfiltered search never retries.
                _log.Info("== KB not found in default source, retrying with Microsoft Update service ...");
                try
                {
                    // Switch to Microsoft Update service
                    _updateSearcher.ServerSelection = Vanara.PInvoke.WUApi.ServerSelection.ssOthers;
                    // The searcher keeps this service and server selection afterwards, so any
                    // later Search on this instance queries this service from the start.
                    _updateSearcher.ServiceID = "7971f918-a847-4430-9279-4a52d1efe18d"; // Microsoft Update
                    
                    // Results from this second search go through the same filtering, EULA
                    // acceptance and list building as the first.
                    var searchResult2 = _updateSearcher.Search("");
                    _log.Debug($"-> found {searchResult2.Updates.Count} updates from Microsoft Update.");
                    
                    ProcessSearchResults(searchResult2);
                }
                catch (Exception ex)
                {
                    // A failed retry is logged and swallowed, so Search still returns normally,
                    // with whatever the first pass gathered.
                    _log.Error($"Microsoft Update search failed: {ex.Message}");
                    _log.Exception(ex);
                }
            }
        }
        /// <summary>
        /// Walks each update in the result and decides whether to keep it. A kept update gets its
        /// EULA accepted, joins the install list, joins the download list if not yet on disk, and
        /// may set the commit flag.
        /// </summary>
        private void ProcessSearchResults(SearchResult searchResult)
        {
            foreach (var update in searchResult.Updates)
            {
                _log.Debug($"-- Title: '{update.Title}', IsMandatory: {update.IsMandatory}, Categories: '{string.Join(", ", update.Categories.Select(c => c.Name))}'");
                
                // Filter by KB number if specified (use KBArticleIDs for exact match, fallback to title search)
                if (!string.IsNullOrEmpty(KbFilter))
                {
                    // Becomes true through an exact KB article ID match or, failing that, a title
                    // that contains the filter text.
                    bool foundMatch = false;
                    
                    // Check KBArticleIDs property first (most reliable)
                    try
                    {
                        // Reading this property may throw. The catch below logs at debug level and
                        // moves on to the title check instead of failing the whole search.
                        var kbArticleIds = update.KBArticleIDs;
                        if (kbArticleIds != null)
                        {
                            // Strip 'KB' prefix from filter for comparison (KBArticleIDs returns without prefix)
                            var kbFilterNumber = KbFilter.StartsWith("KB", StringComparison.OrdinalIgnoreCase) 
                                ? KbFilter.Substring(2) 
                                : KbFilter;
                            
                            // Example: KbFilter "KB123456" becomes "123456" and matches an ID of
                            // "123456". A filter of "kb123456" is stripped the same way, since the
                            // prefix test ignores case.
                            foreach (var kbId in kbArticleIds)
                            {
                                // The comparison is exact apart from case, so "12345" does not
                                // match an ID of "123456".
                                if (string.Equals(kbId, kbFilterNumber, StringComparison.OrdinalIgnoreCase))
                                {
                                    foundMatch = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only logged at debug level. foundMatch stays false, so the title check
                        // below decides alone.
                        _log.Debug($"-> KBArticleIDs check failed: {ex.Message}");
                    }
                    
                    // Fallback: also check title in case KBArticleIDs is not populated
                    if (!foundMatch && update.Title != null && 
                        update.Title.IndexOf(KbFilter, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        foundMatch = true;
                    }
                    
                    // Filtered-out updates skip everything below: they get no EULA acceptance, are
                    // not queued, and cannot set the commit flag.
                    if (!foundMatch)
                    {
                        _log.Debug($"-> Skipped (does not match KB filter '{KbFilter}')");
                        continue;
                    }
                    _log.Info($"-> Matches KB filter '{KbFilter}'");
                }
                
                // Eula must be accepted, otherwise installation will fail
                if (!update.EulaAccepted)
                {
                    _log.Debug("-> Accept Eula for Update");
                    update.AcceptEula();
                }

                _log.Debug($"-> Add to Install");
                // Added no matter its download state, so the installer also receives updates that
                // were already on disk.
                _updatesToInstall.Add(update);
                if (!update.IsDownloaded)
                {
                    _log.Debug($"-> Add to Downloads");
                    _updatesToDownload.Add(update);
                }
                else
                {
                    _log.Debug($"=! Update is already downloaded.");
                }
                // A null RebootRequired counts as no reboot and leaves _runCommit as it was.
                if (update.RebootRequired.HasValue) {
                    if (update.RebootRequired.Value)
                    {
                        _log.Debug($"=! Reboot required for Update");
                        _runCommit = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the download of the queued updates and always returns true. COM errors during the
        /// download are logged and swallowed inside DownloadInternal, while any other exception
        /// propagates out of this method.
        /// </summary>
        public bool Download(out List<WindowsUpdatesDownloadResult> windowsUpdatesDownloadResults)
        {
            windowsUpdatesDownloadResults = new List<WindowsUpdatesDownloadResult>();
            DownloadInternal();
            return true;
        }

        /// <summary>
        /// Runs the synchronous Download on a thread-pool thread. An exception rethrown by
        /// DownloadInternal faults the returned task and surfaces at the await.
        /// </summary>
        public async Task<List<WindowsUpdatesDownloadResult>> DownloadAsync()
        {
            return await Task.Run(() => { Download(out List<WindowsUpdatesDownloadResult> windowsUpdatesDownloadResults); return windowsUpdatesDownloadResults; });
        }

        private void DownloadInternal()
        {
            // Hands the downloader only the updates that were not yet downloaded when Search found
            // them.
            _updateDownloader.Updates = _updatesToDownload;
            _log.Info($"== Download {_updateDownloader.Updates.ToList().Count} Updates ...");
            // With nothing queued, the downloader is never invoked and no result codes are logged.
            if (_updateDownloader.Updates.ToList().Count==0)
            {
                _log.Debug($"=! no Downloads to download - skipping");
                return;
            }
            try
            {
                // Download updates
                var downloadResult = _updateDownloader.Download();
                _log.Debug($"-> DownloadResult - ResultCode: {downloadResult.ResultCode}");
                _log.Debug($"-> DownloadResult - HResult : {downloadResult.HResult}");
                // Position i in the downloader's list corresponds to index i in the download
                // result, which is how each per-update result code is matched to its update.
                for (int i = 0; i < _updateDownloader.Updates.ToList().Count; i++)
                {
                    var uResult = downloadResult.GetUpdateResult(i);
                    _log.Debug($"-> Update {i} - ResultCode: {uResult.ResultCode}, HResult: {uResult.HResult}");
                }
            }
            catch(COMException comEx)
            {
                // COM failures are logged and not rethrown, so Download still returns true
                // afterwards. The caller learns of the failure only through the log.
                _log.Debug($"COM Exception: 0x{comEx.HResult:X8} - {comEx.Message}");
                
                // Add specific COM error handling
                switch ((uint)comEx.HResult)
                {
                    case 0x80240004: // WU_E_NOT_INITIALIZED
                        _log.Debug($"WU_E_NOT_INITIALIZED: Der Windows Update Installer wurde nicht ordnungsgemäß initialisiert.");
                        _log.Debug($"Stellen Sie sicher, dass Updates dem Installer zugewiesen wurden.");
                        break;
                    case 0x80240016: // WU_E_INSTALL_NOT_ALLOWED
                        _log.Debug($"WU_E_INSTALL_NOT_ALLOWED: Installation nicht erlaubt - Administrator-Rechte erforderlich.");
                        break;
                    default:
                        _log.Debug($"Unbekannter Windows Update Fehler: 0x{comEx.HResult:X8}");
                        break;
                }
            }
            catch (Exception wuEx)
            {
                // Any non-COM exception is logged and then rethrown with its original stack.
                _log.Exception(wuEx);
                throw;
            }
        }

        /// <summary>
        /// Installs our configured set of updates.
        /// Returns 0 when nothing more is to be done, 1 on failure and 2 after a successful commit.
        /// </summary>	
        public int Install(out List<WindowsUpdatesInstallationResult> installResults)
        {
            // Return codes as traced below: 0 for an empty install list, or for a result that is
            // neither a failure nor a commit case; 1 for orcFailed or for any exception; 2 only
            // after a successful Commit.
            installResults = new List<WindowsUpdatesInstallationResult>();
            _log.Info("== Install Updates ...");
            try
            {
                // Set the updates to install
                _updateInstaller.Updates = _updatesToInstall.Interface;
                // Reached when Search was never run or found no matches, and returns 0 before the
                // installer is invoked.
                if (_updateInstaller.Updates.Count == 0)
                {
                    _log.Debug("=! Keine Updates zum Installieren verfügbar.");
                    return 0;
                }

                // Install the updates
                _log.Debug($"Installiere {_updateInstaller.Updates.Count} Updates...");
                // Blocks until the installer finishes. Result codes other than succeeded,
                // succeeded-with-errors and failed fall through to return 0.
                var installationResult = _updateInstaller.Install();

                _log.Debug($"=> InstallationResult - ResultCode: {installationResult.ResultCode}");
                // Passes the installer's own count, so the per-update loop covers exactly the
                // updates given to Install.
                GetUpdateResult(installationResult, _updateInstaller.Updates.Count);
                _log.Debug($"=> InstallationResult - RebootRequired: {installationResult.RebootRequired}");

                // Commit for updates that require it
                if ((installationResult.ResultCode == WUApi.OperationResultCode.orcSucceeded ||
                    installationResult.ResultCode == WUApi.OperationResultCode.orcSucceededWithErrors) && (_runCommit || installationResult.RebootRequired))
                {
                    // Commits only after success or partial success, and only when a Search match
                    // flagged a reboot or the installer reported one. A failed install never
                    // commits.
                    _log.Warn("== Commit für Feature Update ...");
                    _log.Debug($"dwFlags: '{1}'");
                    try
                    {
                        // Tries flag value 1 first. If the installer rejects it with an
                        // ArgumentException, the handler below retries once with 0.
                        _updateInstaller.Commit(1);
                        _log.Info($"Commit erfolgreich ausgeführt.");
                        return 2;
                    }
                    catch (ArgumentException aEx)
                    {
                        // A failure of the retry is only logged. The original ArgumentException is
                        // then rethrown below.
                        try
                        {
                            _log.Debug($"Commit( dwFlags: '{UIntPtr.Zero.ToUInt32()}' )");
                            // UIntPtr.Zero.ToUInt32() is simply 0, so this is the second and last
                            // commit attempt.
                            _updateInstaller.Commit(UIntPtr.Zero.ToUInt32());
                            return 2;
                        }
                        catch (Exception e)
                        {
                            _log.Exception(e);
                        }
                        _log.Error($"Commit fehlgeschlagen mit ArgumentException: {aEx.Message}");
                        _log.Exception(aEx);
                        // Rethrows the first ArgumentException. Being inside the outer try, it is
                        // caught by the general handler at the end, which logs it again and
                        // returns 1.
                        throw;
                    }
                }
                else if (installationResult.ResultCode== WUApi.OperationResultCode.orcFailed)
                {
                    // Only orcFailed maps to 1 here. Other unsuccessful codes, such as aborted,
                    // end at the return 0 below.
                    return 1;
                }
                return 0;
            }
            catch (COMException comEx)
            {
                // COM errors from assigning updates, installing or reading results are logged with
                // their HRESULT in hex. The switch below only adds a logged explanation for two
                // codes.
                _log.Debug($"COM Exception: 0x{comEx.HResult:X8} - {comEx.Message}");
                
                // Add specific COM error handling
                switch ((uint)comEx.HResult)
                {
                    case 0x80240004: // WU_E_NOT_INITIALIZED
                        _log.Debug($"WU_E_NOT_INITIALIZED: Der Windows Update Installer wurde nicht ordnungsgemäß initialisiert.");
                        _log.Debug($"Stellen Sie sicher, dass Updates dem Installer zugewiesen wurden.");
                        break;
                    case 0x80240016: // WU_E_INSTALL_NOT_ALLOWED
                        _log.Debug($"WU_E_INSTALL_NOT_ALLOWED: Installation nicht erlaubt - Administrator-Rechte erforderlich.");
                        break;
                    default:
                        _log.Debug($"Unbekannter Windows Update Fehler: 0x{comEx.HResult:X8}");
                        break;
                }
                // Every COM failure maps to 1, whichever branch of the switch logged it.
                return 1;
            }
            catch (Exception wuEx)
            {
                // Also catches the ArgumentException rethrown from the commit path, so Install
                // only ever ends by returning 0, 1 or 2.
                _log.Exception(wuEx);
                return 1;
            }
        }
        /// <summary>
        /// Helper method to display detailed update results
        /// </summary>
        private void GetUpdateResult(WUApi.IInstallationResult installationResult, int updateCount)
        {
            // Logs one block per installed update. updateCount comes from the installer's update
            // list, so each index is valid for both the result and that list.
            for (int i = 0; i < updateCount; i++)
            {
                // The result at index i belongs to the update at index i in
                // _updateInstaller.Updates. That pairing holds only because the same collection
                // was passed to Install.
                var updateResult = installationResult.GetUpdateResult(i);
                var update = _updateInstaller.Updates[i];
                _log.Debug($"\n--- Update {i + 1}: {update.Title} ---");
                _log.Debug($"ResultCode: {updateResult.ResultCode}");
                _log.Debug($"HResult: 0x{updateResult.HResult:X8}");
                // Only chooses a logged explanation for the per-update HRESULT and never changes
                // the return value of Install. Unlisted codes fall to the default branch with
                // their raw hex value.
                switch ((uint)updateResult.HResult)
                {
                    case 0x00000000: // S_OK
                        _log.Debug($"✓ Erfolgreich installiert");
                        break;
                    case 0x80240005:
                        _log.Debug($"✗ Fehler: Byte-Range-Überlappung");
                        break;
                    case 0x80240006:
                        _log.Debug($"✗ Fehler: Zu viele Byte-Ranges angefordert");
                        break;
                    case 0x80240007:
                        _log.Debug($"✗ Fehler: Ungültiger Index");
                        break;
                    case 0x80240008:
                        _log.Debug($"✗ Fehler: Element nicht gefunden");
                        break;
                    case 0x80240009:
                        _log.Debug($"✗ Fehler: Operation bereits in Bearbeitung");
                        break;
                    case 0x8024000A:
                        _log.Debug($"✗ Fehler: Operation konnte nicht abgebrochen werden");
                        break;
                    case 0x8024000B:
                        _log.Debug($"✗ Fehler: Aufruf wurde abgebrochen");
                        break;
                    case 0x8024000C:
                        _log.Debug($"✗ Fehler: Keine Operation erforderlich");
                        break;
                    case 0x8024000D:
                        _log.Debug($"✗ Fehler: XML-Daten fehlen");
                        break;
                    case 0x8024000E:
                        _log.Debug($"✗ Fehler: Ungültige XML-Daten");
                        break;
                    case 0x80240010:
                        _log.Debug($"✗ Fehler: Zyklische Abhängigkeit erkannt");
                        break;
                    case 0x80240011:
                        _log.Debug($"✗ Fehler: Zu tiefe Update-Beziehung");
                        break;
                    case 0x80240012:
                        _log.Debug($"✗ Fehler: Ungültige Update-Beziehung");
                        break;
                    case 0x80240013:
                        _log.Debug($"✗ Fehler: Ungültiger Registry-Wert");
                        break;
                    case 0x80240014:
                        _log.Debug($"✗ Fehler: Doppeltes Element");
                        break;
                    case 0x80240015:
                        _log.Debug($"✗ Fehler: Ungültige Installationsanfrage");
                        break;
                    case 0x80240016: // WU_E_INSTALL_NOT_ALLOWED
                        _log.Debug($"✗ Fehler: Installation nicht erlaubt - Administrator-Rechte erforderlich");
                        break;
                    case 0x80240017:
                        _log.Debug($"✗ Fehler: Update wurde nicht verarbeitet");
                        break;
                    case 0x80240018:
                        _log.Debug($"✗ Fehler: Ungültige Operation");
                        break;
                    case 0x80240019:
                        _log.Debug($"✗ Fehler: Operation nicht unterstützt");
                        break;
                    case 0x8024001A:
                        _log.Debug($"✗ Fehler: Ungültige WinHTTP-Datei");
                        break;
                    case 0x8024001B:
                        _log.Debug($"✗ Fehler: Zu viele Resume-Versuche");
                        break;
                    case 0x8024001C:
                        _log.Debug($"✗ Fehler: Unerwarteter AutoUpdate-Client-Fehler");
                        break;
                    case 0x8024001D:
                        _log.Debug($"✗ Fehler: Selbst-Update in Bearbeitung");
                        break;
                    case 0x8024001E:
                        _log.Debug($"✗ Fehler: Unbekannte ID");
                        break;
                    case 0x8024001F:
                        _log.Debug($"✗ Fehler: Bereits deinstalliert");
                        break;
                    case 0x80240020:
                        _log.Debug($"✗ Fehler: App-Installer nicht vorhanden");
                        break;
                    case 0x80240028:
                        _log.Debug($"✗ Fehler: Deinstallation nicht erlaubt");
                        break;
                    case 0x8024002A:
                        _log.Debug($"✗ Fehler: Ungültiges Update-Session-Log");
                        break;
                    case 0x8024002B:
                        _log.Debug($"✗ Fehler: Service-Eigenschaft nicht verfügbar");
                        break;
                    case 0x8024002C:
                        _log.Debug($"✗ Fehler: Update-Daten beschädigt");
                        break;
                    case 0x80240FFF:
                        _log.Debug($"✗ Fehler: Unerwarteter Fehler");
                        break;
                    default:
                        _log.Debug($"✗ Unbekannter Fehler: 0x{updateResult.HResult:X8}");
                        break;
                }
                // Each update's own properties are logged after its result, whatever that result
                // was.
                _log.Debug($"Update Type: {update.Type}");
                _log.Debug($"Is Mandatory: {update.IsMandatory}");
                _log.Debug($"Is Downloaded: {update.IsDownloaded}");
                _log.Debug($"Download Size: {update.MaxDownloadSize} bytes");
                
                // Display reboot requirements if available
                if (update.InstallationBehavior != null)
                {
                    // Reboot behaviour and network needs are logged only when the update supplies
                    // an installation behaviour object.
                    _log.Debug($"Reboot Behavior: {update.InstallationBehavior.RebootBehavior}");
                    _log.Debug($"Requires Network Connectivity: {update.InstallationBehavior.RequiresNetworkConnectivity}");
                }
            }
        }
    }
}
