/*
 * Installs and updates the pin tool by copying the downloaded executable to LinkTarget in the
 * configured autostart folder, then registering it in the user's Startup folder through a
 * shortcut. Install first ends any running pin process so the file can be replaced. If an
 * autostart entry already exists, it removes the old copy. It then copies the new file, places the
 * default shortcut as LinkFile, registers it in Startup and deletes LinkFile again. Version checks
 * read the file version of LinkTarget. DetectManualInstallation and CleanManualInstallations deal
 * with copies put straight into the user startup folder under either executable name.
 */
using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Models;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using System;
using System.Threading.Tasks;

namespace Evdanor.Helper.Installer.Installer
{
    public class EvdanorPinInstaller : DependencyInstaller, IDependencyInstaller
    {
        #region private fields

        private const string PIN_TOOL_NAME = "evdanor. Pin";

        /// <summary>
        /// Used for the download file, the copied file in the autostart folder and the
        /// manual-install check; the taskkill arguments in Install repeat this name as a literal,
        /// so a rename has to change both.
        /// </summary>
        public const string PIN_TOOL_EXE = "EvdanorPin.exe";

        /// <summary>
        /// Second spelling of the executable, checked and deleted only in the user startup folder.
        /// </summary>
        private const string DOT_PIN_TOOL_EXE = "Evdanor.Pin.exe";

        /// <summary>
        /// Collects taskkill output lines for the debug log; Install resets it to empty after
        /// logging.
        /// </summary>
        private string? _processOutput;

        private readonly IAutostartHelper _autostartHelper;

        private readonly IEvdanorDefaultLinks _evdanorDefaultLinks;

        /// <summary>
        /// Serves both as the shortcut's base name and as the name looked up in the Startup folder.
        /// </summary>
        private readonly string _programName = "evdanorPin";

        #endregion private fields

        #region protected properties

        protected override string ApplicationName => PIN_TOOL_NAME;

        protected override bool RunInstall => true;

        protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, PIN_TOOL_EXE);

        #endregion protected properties

        #region private properties

        /// <summary>
        /// With _programName "evdanorPin" this gives AutostartFolder plus "evdanorPin.lnk", next to
        /// the copied executable.
        /// </summary>
        private string LinkFile => Path.Combine(InstallerOptions.Folders.AutostartFolder, _programName + ".lnk");
        /// <summary>
        /// Despite the name this is the copied executable itself; IsInstalled and both version
        /// checks read this path.
        /// </summary>
        private string LinkTarget => Path.Combine(InstallerOptions.Folders.AutostartFolder, PIN_TOOL_EXE);

        /// <summary>
        /// Locations of copies placed directly in the user startup folder, outside the normal
        /// install flow.
        /// </summary>
        private string PinToolExeUserStartup => Path.Combine(InstallerOptions.Folders.UserStartupFolder, PIN_TOOL_EXE);
        private string DotPinToolExeUserStartup => Path.Combine(InstallerOptions.Folders.UserStartupFolder, DOT_PIN_TOOL_EXE);

        #endregion private properties

        #region ctor

        /// <summary>
        /// this installer is used to prepare update of pin-tool
        /// It must be copied to the winstart directory
        /// To let the updater update remains of an old pin tool in this directory, we should first delete remaining
        /// old .lnk files from evdanorPin to evdanor.Pin and remove the Link-target-path from the evdanorpin-setup
        /// </summary>
        public EvdanorPinInstaller(ILogger logger,
            IFileDownloader fileDownloader,
            IRegistryHelper registryHelper,
            IFileWrapper fileWrapper,
            IProcessUtil2 processUtil2,
            IEvdanorElevatorHelper evdanorElevatorHelper,
            IZip zip,
            IStoragePath storagePath,
            IInstallationPathHelper installationPathHelper,
            IAutostartHelper autostartHelper,
            IEvdanorDefaultLinks evdanorDefaultLinks) :
            base(logger, fileDownloader, registryHelper, fileWrapper, processUtil2, evdanorElevatorHelper, zip, storagePath, installationPathHelper)
        {
            // A null autostart helper throws a plain Exception, while a null links helper throws
            // ArgumentNullException.
            _autostartHelper = autostartHelper ?? throw new Exception("IAutostartHelper not initialized!");

            _evdanorDefaultLinks = evdanorDefaultLinks ?? throw new ArgumentNullException(nameof(evdanorDefaultLinks));
        }

        #endregion ctor

        #region public methods

        /// <summary>
        /// Checks always against the current version of the evdanor Pin
        /// </summary>
        public override bool IsDownloadVersionNewer(Version downloadVersion)
        {
            _log.Info();

            bool result = false;
            // Compares against the copy in the autostart folder, not against the download folder.
            var installedVersion = GetFileVersion(LinkTarget);
            if (downloadVersion > installedVersion)
            {
                result = true;
            }

            _log.Debug($"downloadVersion: {downloadVersion} > installedVersion: {installedVersion} ?: isDownloadNewer: {result}");

            return result;
        }

        #endregion public methods

        #region private methods

        private void CopyEvdanorPinExe(string installerLocalPath)
        {
            _log.Info("CopyEvdanorPinExe()");

            // An existing copy is removed first so the copy that follows writes to a free path.
            if (_fileWrapper.Exists(LinkTarget))
            {
                _fileWrapper.Delete(LinkTarget);
            }

            _fileWrapper.Copy(installerLocalPath, LinkTarget);
        }

        private void CreateLink()
        {
            _log.Info("CreateLink()");

            // An existing shortcut is kept; otherwise the default pin-tool shortcut for the
            // autostart target is copied in.
            if (_fileWrapper.Exists(LinkFile) == false)
            {
                _evdanorDefaultLinks.CopyLink(_evdanorDefaultLinks.GetLink(EvdanorLinkName.EvdanorPin, EvdanorLinkTarget.Autostart), LinkFile);
            }
        }

        /// <summary>
        /// Tastenartikulator war in Windows 7-Systemen nicht autostartfähig, daher die Umgehung über Schreibtisch-Verknüpfung im Autostart-Ordner
        /// ansonsten in Systemsteuerung das Programm deinstallieren
        /// </summary>
        private void RemoveLink()
        {
            _log.Info("RemoveLink()");

            // Runs at the end of Install, after AddToAutostart has been given LinkFile, so the
            // shortcut in the autostart folder lasts only for that step.
            if (_fileWrapper.Exists(LinkFile))
            {
                _fileWrapper.Delete(LinkFile);
            }
        }

        private void AddToAutostart()
        {
            _log.Info("AddToAutostart()");

            // Adds only when no entry named _programName is found, so repeated installs do not add
            // a second entry.
            if (_autostartHelper.CheckProgramExistsInAutostart(_programName, Environment.SpecialFolder.Startup, out _) == false)
            {
                _autostartHelper.AddProgramToAutostart(LinkFile, Environment.SpecialFolder.Startup);
            }
        }

        public bool DetectManualInstallation()
        {
            _log.Info("DetectManualInstallation()");

            var exists = _fileWrapper.Exists(PinToolExeUserStartup);
            _log.Debug($"'{PinToolExeUserStartup}' exists: {exists}");

            var dotExists = _fileWrapper.Exists(DotPinToolExeUserStartup);
            _log.Debug($"'{DotPinToolExeUserStartup}' exists: {dotExists}");

            // True if either spelling of the executable is present.
            return exists || dotExists;
        }

        public void CleanManualInstallations()
        {
            _log.Info("CleanManualInstallations()");

            // TryDeleteFile results are only logged; a failed delete does not stop the second one.
            if (TryDeleteFile(PinToolExeUserStartup))
            {
                _log.Debug($"Delete '{PinToolExeUserStartup}' OK");
            }
            if (TryDeleteFile(DotPinToolExeUserStartup))
            {
                _log.Debug($"Delete '{DotPinToolExeUserStartup}' OK");
            }
        }

        #endregion private methods

        #region protected methods

        /// <summary>
        /// Checks presence only; the version is left to IsInstalledAndUpToDate.
        /// </summary>
        public override bool IsInstalled() => _fileWrapper.Exists(LinkTarget);

        protected override bool IsInstalledAndUpToDate()
        {
            bool result = false;

            Version? updateInfoDownloadVersion = InstallerOptions.PackageInfo.Version;
            if (GetFileVersion(LinkTarget) >= updateInfoDownloadVersion)
            {
                result = true;
            }

            return result;
        }

        protected override bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
        {
            _log.Info("Install()");

            try
            {
                // Gathers the output of the taskkill run below into _processOutput.
                _processUtil2.ProcessOutput += (sender, args) =>
                {
                    _processOutput += args.OutputLine;
                };

                // Taskkill bei allen Installationen, sonst kann der Pin bei einem Update nicht installiert werden!!
                // Dabei darf Damit nur der alte Pin (EvdanorPin.exe) gekillt werden...
                // wegen neu beta.edge.evdanor.Pin.exe
                int? processResult = Task.Run(() => _processUtil2.RunProcessAsync("taskkill", "/F /IM EvdanorPin.exe /T", false)).Result;
                // Taskkill runs on every install so a running pin tool does not lock the
                // executable; its exit code and output are only logged.
                _log.Debug($"Process result: {processResult}, {_processOutput}");

                _processOutput = string.Empty;

                // The old copy is removed here only when an autostart entry exists; otherwise
                // CopyEvdanorPinExe deletes it anyway.
                if (_autostartHelper.CheckProgramExistsInAutostart(_programName, Environment.SpecialFolder.Startup, out _))
                {
                    // und hier auch den Autostart zerstören
                    if (_fileWrapper.Exists(LinkTarget))
                    {
                        // Deletes through cmd first; any exit code other than 0, including null,
                        // falls back to a direct delete.
                        int? deleteResult = Task.Run(() => _processUtil2.RunProcessAsync("cmd.exe", "/c del \"" + LinkTarget + "\" /F", false)).Result;
                        _log.Debug($"Delete result: {deleteResult}");
                        if (deleteResult != 0)
                        {
                            _fileWrapper.Delete(LinkTarget);
                        }

                        // Logs whether the file survived both attempts; a remaining file is not
                        // treated as an error here.
                        _log.Debug(_fileWrapper.Exists(LinkTarget) ? $"'{LinkTarget}' couldn't be removed" : $"'{LinkTarget}' removed");
                    }
                }

                // Order matters: the file must be in place before the shortcut points at it, and
                // LinkFile must exist before AddToAutostart uses it.
                CopyEvdanorPinExe(installerLocalPath);

                CreateLink();

                AddToAutostart();

                RemoveLink();
            }
            catch (Exception ex)
            {
                // Any failure returns false, and steps already done stay done.
                _log.Exception(ex);
                return false;
            }

            return true;
        }

        public override bool Uninstall()
        {
            // The base result is not used; the return value reflects only the deletions below.
            base.Uninstall();

            var result = false;

            // Returns true if any of the three files existed and was deleted, e.g. only the
            // downloaded file present gives true.
            if (_fileWrapper.Exists(LinkFile))
            {
                _fileWrapper.Delete(LinkFile);
                result = true;
            }

            if (_fileWrapper.Exists(LinkTarget))
            {
                _fileWrapper.Delete(LinkTarget);
                result = true;
            }

            if (_fileWrapper.Exists(DownloadFileName))
            {
                _fileWrapper.Delete(DownloadFileName);
                result = true;
            }

            return result;
        }

        public override async Task<bool> UninstallAsync()
        {
            await base.UninstallAsync();
            
            // Unlike Uninstall, this path leaves the downloaded file in the download folder.
            ProgressMessage = "Deinstallieren";

            var result = false;

            if (_fileWrapper.Exists(LinkFile))
            {
                _fileWrapper.Delete(LinkFile);
                result = true;
            }

            if (_fileWrapper.Exists(LinkTarget))
            {
                _fileWrapper.Delete(LinkTarget);
                result = true;
            }

            return result;
        }

        #endregion protected methods
    }
}
