/*
 * Supplies the settings that the DependencyInstaller base class reads to install the DATEV
 * security package: the installer file and its silent arguments, the registry key and value to
 * look up, and which install and clean-up steps to run. The installer path sits in the download
 * folder from InstallerOptions, and the comparison version comes from its package info. Clean-up
 * extends the base step by deleting a shortcut from the public desktop.
 */
using System;
using System.IO;
using Evdanor.Config.Interfaces;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Installer
{
    public class DatevSiPaInstaller : DependencyInstaller, IDatevSiPaInstaller
    {
        #region variables
        private const string DATEV_APPLICATION_NAME = "DATEV-Sicherheitspaket";
        private const string DATEV_SIPA_INSTALLER_EXE = "sipacompact.exe";
        private const string DATEV_SIPA_INSTALLER_ARGUMENTS = "/silent /install /norestart";
        private const string DATEV_SIPA_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\DATEV Sipa compact";
        private const string DATEV_SIPA_REGISTRY_VALUE = "FileVersion";
        private const string DATEV_SIPA_DESKTOP_LINK_NAME = "DATEV Unternehmen online.lnk";
        #endregion

        protected override string ApplicationName => DATEV_APPLICATION_NAME;
        protected override string RegistryKey => DATEV_SIPA_REGISTRY_KEY;
        protected override string RegistryValue => DATEV_SIPA_REGISTRY_VALUE;
        /// <summary>
        /// Read from InstallerOptions on each access, so InstallerOptions and its PackageInfo must
        /// be set before the base class reads this.
        /// </summary>
        protected override Version CompareVersionForIsInstalled => InstallerOptions.PackageInfo.Version;
        protected override bool RunInstall => true;
        protected override bool InstallUseElevator => true;
        protected override bool InstallAsAdmin => false;
        protected override string InstallerExe => DATEV_SIPA_INSTALLER_EXE;
        protected override string InstallerArguments => DATEV_SIPA_INSTALLER_ARGUMENTS;
        protected override bool RunCleanUp => true;
        protected override bool CleanUpDeleteInstaller => true;
        protected override bool CleanUpRemoveDesktopIcon => true;
        /// <summary>
        /// For example, a download folder of C:\Temp gives C:\Temp\sipacompact.exe.
        /// </summary>
        protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, DATEV_SIPA_INSTALLER_EXE);

        public DatevSiPaInstaller(ILogger? logger, IFileDownloader fileDownloader, IRegistryHelper registryHelper, IFileWrapper fileWrapper, IProcessUtil2 processUtil2, IEvdanorElevatorHelper evdanorElevatorHelper, IZip zip, IStoragePath storagePath, IInstallationPathHelper installationPathHelper)
            : base(logger, fileDownloader, registryHelper, fileWrapper, processUtil2, evdanorElevatorHelper, zip, storagePath, installationPathHelper)
        {
        }

        protected override void CleanUp()
        {
            // The base clean-up runs first, and the desktop shortcut is removed after it.
            base.CleanUp();

            if (CleanUpRemoveDesktopIcon)
            {
                string link = Path.Combine(InstallerOptions.Folders.PublicDesktopFolder, DATEV_SIPA_DESKTOP_LINK_NAME);
                _log.Debug($"link: {link}");
                // Passes the same admin and elevator flags as the install, so the deletion goes
                // through the elevator without the admin flag. The result is only logged, so a
                // failed deletion does not stop clean-up.
                var deleteDesktopLink = DeleteDesktopLink(link, InstallAsAdmin, InstallUseElevator);
                _log.Debug($"deleteDesktopLink: {deleteDesktopLink}");
            }
        }
    }
}
