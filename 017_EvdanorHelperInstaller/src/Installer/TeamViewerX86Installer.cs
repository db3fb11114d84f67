/*
 * Installs the application named by the constants by running its downloaded setup with silent
 * arguments through the elevator. Its Windows service is stopped before the setup and started
 * after it. The installed version is read from the Version value under RegistryKey and compared
 * with the package version. The constructor reads the installation directory from the registry
 * once. After the base clean-up, a shortcut with the link name constant is deleted from the public
 * desktop.
 */
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Config.Interfaces;
using Evdanor.Config.Configuration;

namespace Evdanor.Helper.Installer.Installer
{
    public class TeamViewerX86Installer : DependencyInstaller, ITeamViewerInstaller
    {
        #region init

        private const string TEAMVIEWER_APPLICATION_NAME = "TeamViewer";

        private const string TEAMVIEWER_INSTALLER_EXE = "TeamViewer_Setup.exe";

        private const string TEAMVIEWER_INSTALLER_ARGUMENTS = "/S /norestart";

        /// <summary>
        /// WOW6432Node is the registry view that 32-bit programs write to on 64-bit Windows.
        /// </summary>
        private const string TEAMVIEWER_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\TeamViewer";

        private const string TEAMVIEWER_REGISTRY_VALUE = "Version";

        private const string TEAMVIEWER_REGISTRY_INSTALLDIR = "InstallationDirectory";

        private const string TEAMVIEWER_DESKTOP_LINK_NAME = "TeamViewer.lnk";

        protected override string ApplicationName => TEAMVIEWER_APPLICATION_NAME;

        protected override string RegistryKey => TEAMVIEWER_REGISTRY_KEY;

        protected override string RegistryValue => TEAMVIEWER_REGISTRY_VALUE;

        protected override Version? CompareVersionForIsInstalled => InstallerOptions.PackageInfo.Version;

        protected override bool RunInstall => true;

        protected override bool InstallUseElevator => true;

        /// <summary>
        /// Read only by the non-elevator branch of StartInstall and by the desktop link deletion.
        /// </summary>
        protected override bool InstallAsAdmin => false;

        protected override string InstallerExe => TEAMVIEWER_INSTALLER_EXE;

        protected override string InstallerArguments => TEAMVIEWER_INSTALLER_ARGUMENTS;

        protected override bool RunCleanUp => true;

        protected override bool CleanUpDeleteInstaller => true;

        protected override bool CleanUpRemoveDesktopIcon => true;

        protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, TEAMVIEWER_INSTALLER_EXE);

        #endregion init

        #region private props

        /// <summary>
        /// Set once in the constructor; the ! there only silences the nullable warning and does not
        /// check the value.
        /// </summary>
        private string CurrentInstallDir = string.Empty;

        #endregion

        #region ctor

        /// <summary>
        /// Supports 32-bit version of TeamViewer
        /// Retrieve TeamViewer Installation dir to use later in remove desktop icon removal
        /// just to be sure, when I make changes in my code and testing and forget to remove desktop icon
        /// </summary>
        public TeamViewerX86Installer(ILogger logger,
            IFileDownloader fileDownloader,
            IRegistryHelper registryHelper,
            IFileWrapper fileWrapper,
            IProcessUtil2 processUtil2,
            IEvdanorElevatorHelper evdanorElevatorHelper,
            IZip zip,
            IStoragePath storagePath,
            IInstallationPathHelper installationPathHelper) :
            base(logger, fileDownloader, registryHelper, fileWrapper, processUtil2, evdanorElevatorHelper, zip, storagePath, installationPathHelper)
        {
            // The returned bool is ignored. The lookup uses the 32-bit key constant directly, not
            // RegistryKey, so a subclass that overrides RegistryKey still reads this key here.
            registryHelper.TryGetRegistryValue(TEAMVIEWER_REGISTRY_KEY, TEAMVIEWER_REGISTRY_INSTALLDIR, null, out string? installDir);
            CurrentInstallDir = installDir!;
        }

        #endregion ctor

        #region protected methods

        protected override bool StartInstall()
        {
            bool result;

            // InstallUseElevator is true in this class, so the else branch runs only if a subclass
            // overrides it.
            if (InstallUseElevator)
            {
                // stop TV service first
                _evdanorElevatorHelper.RunWithElevator("net", "stop TeamViewer");

                // The setup runs while the service is stopped; the start below runs whatever the
                // setup returns, and neither net command's result is checked.
                result = InstallWithElevator(_evdanorElevatorHelper, DownloadFileName, InstallerArguments);

                // start TV service
                _evdanorElevatorHelper.RunWithElevator("net", "start TeamViewer");
            }
            else
            {
                // Runs the setup directly, with admin rights only if InstallAsAdmin is true.
                result = Install(DownloadFileName, InstallerArguments, InstallAsAdmin);
            }

            return result;
        }

        protected override void CleanUp()
        {
            // The base clean-up runs before the desktop shortcut is removed.
            base.CleanUp();

            if (CleanUpRemoveDesktopIcon)
            {
                // Public desktop folder plus the link name constant.
                var deleteIconPath = Path.Combine(InstallerOptions.Folders.PublicDesktopFolder, TEAMVIEWER_DESKTOP_LINK_NAME);
                _log.Debug("link: " + deleteIconPath);

                // Passes both install flags so the deletion on the public desktop can use the
                // elevator; its result is only logged.
                bool deleteDesktopLink = DeleteDesktopLink(deleteIconPath, InstallAsAdmin, InstallUseElevator);
                _log.Debug($"deleteDesktopLink: {deleteDesktopLink}");
            }
        }

        #endregion protected methods
    }
}
