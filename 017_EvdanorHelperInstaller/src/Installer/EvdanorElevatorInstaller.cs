/*
 * Installs the elevator helper executable as a dependency. The download goes to the configured
 * download folder, and StartInstall copies it with admin rights into the updates install path. It
 * then points the path helper and a registry entry at that copy. GetInstalledVersion reads the
 * file version of the executable path that the path helper reports, and the package version from
 * the installer options is the version to compare against.
 */
using System;

using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;

using Evdanor.Helper.Installer.Models;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

using System.IO;

namespace Evdanor.Helper.Installer.Installer
{
    public class EvdanorElevatorInstaller : DependencyInstaller, IDependencyInstaller, IEvdanorElevatorInstaller
    {
        private const string SB_ELEVATOR_APPLICATION_NAME = "evdanor.Elevator";

        private const string SB_ELEVATOR_EXE = "evdanor.Elevator.exe";

#pragma warning disable IDE1006 // Benennungsstile

        protected override string ApplicationName => SB_ELEVATOR_APPLICATION_NAME;

        /// <summary>
        /// The null-forgiving operator only silences the compiler: PackageInfo must be set when
        /// this is read, or a NullReferenceException is thrown.
        /// </summary>
        protected override Version CompareVersionForIsInstalled => InstallerOptions.PackageInfo!.Version;

        protected override bool RunInstall => true;

        protected override string DownloadFileName => System.IO.Path.Combine(InstallerOptions.Folders!.DownloadFolder, SB_ELEVATOR_EXE);


        public EvdanorElevatorInstaller(
            ILogger logger,
            IFileDownloader fileDownloader, 
            IRegistryHelper registryHelper, 
            IFileWrapper fileWrapper, 
            IProcessUtil2 processUtil2, 
            IEvdanorElevatorHelper evdanorElevatorHelper, 
            IZip zip,
            IStoragePath storagePath,
            IInstallationPathHelper installationPathHelper) : base(logger, fileDownloader, registryHelper, fileWrapper, processUtil2, evdanorElevatorHelper, zip, storagePath, installationPathHelper)
        {
        }

        protected override Version? GetInstalledVersion()
        {
            _log.Info(nameof(GetInstalledVersion) + "()");
            // Programmpfad ermitteln
            string elevatorPath = _installationPathHelper.GetEvdanorElevator();
            return GetFileVersion(elevatorPath);
        }

        protected override bool StartInstall()
        {
            _log.Info(nameof(StartInstall) + "()");
            try
            {
                string copyFilePath = Path.Combine(_installationPathHelper.UpdatesInstallPath, _installationPathHelper.EvdanorElevatorExe);
                // If the copy fails, the path helper and the registry are left untouched and false
                // is returned.
                bool copy2Upd = CopyAsAdmin(DownloadFileName, copyFilePath);
                if (copy2Upd is false)
                {
                    return false;
                }
                // ElevatorExe is switched to the new copy before the registry is written, so later
                // users of the path helper get the copied file even if the registry update fails.
                _installationPathHelper.ElevatorExe = copyFilePath;
                bool registryResult = _installationPathHelper.UpdateRegistryValue(SB_ELEVATOR_APPLICATION_NAME, copyFilePath, true);
                // The registry result is only logged: once the copy has succeeded, the method
                // reports true whatever this value is.
                _log.Result(registryResult, "update registry result");
                return true;

            }
            catch (Exception e)
            {
                // Any exception from building the path, copying or writing the registry is logged
                // and turned into false.
                _log.Exception(e);
                return false;
            }
        }
    }
}
