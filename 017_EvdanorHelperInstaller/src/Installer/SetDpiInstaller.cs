/*
 * Installs the DPI-setting tool to run at login. It copies the downloaded executable into the
 * autostart folder, places a default shortcut there and registers that shortcut in the Startup
 * folder. Each step skips work that already exists, so an existing copy is never replaced and the
 * shortcut is kept. IsDownloadVersionNewer returns true for any version. IsInstalledAndUpToDate
 * only asks whether an autostart entry named _programName exists, so the installed file's version
 * is not checked.
 */
using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Installer
{
    public class SetDpiInstaller : DependencyInstaller, ISetDpiInstaller
    {
        #region private fields

        private const string SET_DPI_APPLICATION_NAME = "Set-Dpi";

        private const string SET_DPI_EXE = "SetDpi.exe";

        private readonly IAutostartHelper _autostartHelper;
        private readonly IEvdanorDefaultLinks _evdanorDefaultLinks;
        /// <summary>
        /// Serves both as the shortcut's base name and as the name looked up in the Startup folder.
        /// </summary>
        private readonly string _programName = "evdanor.set_zoom_scaling_100";
        #endregion private fields

        #region protected properties

        protected override string ApplicationName => SET_DPI_APPLICATION_NAME;

        protected override bool RunInstall => true;

        protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, SET_DPI_EXE);

        #endregion protected properties

        #region private properties

        private string LinkFile => Path.Combine(InstallerOptions.Folders.AutostartFolder, _programName + ".lnk");
        /// <summary>
        /// Path of the copied executable in the autostart folder.
        /// </summary>
        private string LinkTarget => Path.Combine(InstallerOptions.Folders.AutostartFolder, SET_DPI_EXE);

        #endregion private properties

        #region ctor

        public SetDpiInstaller(ILogger logger,
            IFileDownloader fileDownloader,
            IRegistryHelper registryHelper,
            IFileWrapper fileWrapper,
            IProcessUtil2 processUtil2,
            IEvdanorElevatorHelper evdanorElevatorHelper,
            IZip zip,
            IAutostartHelper autostartHelper,
            IEvdanorDefaultLinks evdanorDefaultLinks,
            IStoragePath storagePath,
            IInstallationPathHelper installationPathHelper) :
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
        /// Always take newst version
        /// </summary>
        public override bool IsDownloadVersionNewer(Version downloadVersion)
        {
            // Returns true even for a version equal to or lower than the installed one.
            return true;
        }

        #endregion public methods

        #region private methods

        private void CopySetDpiExe(string installerLocalPath)
        {
            _log.Info("CopySetDpiExe()");

            // Copies only when no file is there, so a newer download does not overwrite an
            // existing copy.
            if (_fileWrapper.Exists(LinkTarget) == false)
            {
                _fileWrapper.Copy(installerLocalPath, LinkTarget);
            }
        }

        private void CreateLink()
        {
            _log.Info("CreateLink()");

            if (_fileWrapper.Exists(LinkFile) == false)
            {
                // The shortcut comes from the default links store for the DPI tool and the
                // autostart target.
                _evdanorDefaultLinks.CopyLink(_evdanorDefaultLinks.GetLink(EvdanorLinkName.SetDpi, EvdanorLinkTarget.Autostart), LinkFile);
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

        #endregion private methods

        #region protected methods

        /// <summary>
        /// An existing autostart entry alone counts as up to date, whatever file it points to.
        /// </summary>
        protected override bool IsInstalledAndUpToDate() => _autostartHelper.CheckProgramExistsInAutostart(_programName, Environment.SpecialFolder.Startup, out _);

        protected override bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
        {
            _log.Info("Install()");

            try
            {
                // Order matters: the executable must be in place before the shortcut, and LinkFile
                // must exist before AddToAutostart uses it.
                CopySetDpiExe(installerLocalPath);
                CreateLink();
                AddToAutostart();
            }
            catch (Exception ex)
            {
                // Any failure returns false, and steps already done stay done.
                _log.Exception(ex);
                return false;
            }

            return true;
        }

        #endregion protected methods
    }
}
