/*
 * Installs the updater by moving the downloaded executable into the updates install path and
 * writing that path to the registry. The installed version is read from the file at the path the
 * installation path helper reports. The comparison version for the installed check comes from the
 * package info.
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
    public class EvdanorUpdaterInstaller : DependencyInstaller, IEvdanorUpdaterInstaller
    {
        #region constants

        private const string SB_UPDATER_APPLICATION_NAME = "evdanor.Updater";

        private const string SB_UPDATER_EXE = "evdanor.Updater.exe";

        #endregion constants

        #region protected properties

        protected override string ApplicationName => SB_UPDATER_APPLICATION_NAME;

        protected override Version? CompareVersionForIsInstalled => InstallerOptions.PackageInfo.Version;

        protected override bool RunInstall => true;

        protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, SB_UPDATER_EXE);

        #endregion protected properties

        #region ctor

        public EvdanorUpdaterInstaller(ILogger logger,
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
        }

        #endregion ctor

        #region protected methods

        protected override Version? GetInstalledVersion()
        {
            _log.Info("GetInstalledVersion()");

            // The path comes from the path helper and is not built from the move target in
            // StartInstall.
            string exeNameFullPath = _installationPathHelper.GetEvdanorUpdater();

            return GetFileVersion(exeNameFullPath);
        }

        protected override bool StartInstall()
        {
            _log.Info("StartInstall()");

            try
            {
                // Despite its name this is the destination of the move: UpdatesInstallPath
                // combined with the updater executable name.
                string sourceFileName = Path.Combine(_installationPathHelper.UpdatesInstallPath, _installationPathHelper.EvdanorUpdaterExe);

                // A failed move returns false before the registry is touched.
                if (!MoveFile(DownloadFileName, sourceFileName))
                {
                    return false;
                }

                // The registry result is only logged; StartInstall still returns true if this
                // write fails without throwing.
                var res = _installationPathHelper.UpdateRegistryValue(SB_UPDATER_APPLICATION_NAME, sourceFileName);
                _log.Result(res, "update registry result");
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }

            return true;
        }

        #endregion protected methods
    }
}
