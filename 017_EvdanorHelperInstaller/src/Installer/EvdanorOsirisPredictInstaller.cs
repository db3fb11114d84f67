/*
 * Obsolete installer for the OSIRIS predict package, which is handled either as a zip archive or
 * as an executable, chosen by the install type field. For a zip, Install extracts the downloaded
 * file into a subfolder of the KI predict storage path. For an exe, it runs a file from the
 * download folder through the elevator helper with the KI-specific arguments. The download counts
 * as present when a file named after the last segment of the download URL exists in the download
 * folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;

using Evdanor.Helper.Installer.Models;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Installer
{
    [Obsolete]
    public class EvdanorOsirisPredictInstaller : DependencyInstaller, IDependencyKiInstaller, IDependencyInstaller
    {
        private string _exeName;

        private string _unZipDir;

        /// <summary>
        /// Selects the branch in Install; any value other than Zip or Exe makes Install return
        /// false.
        /// </summary>
        private InstallType _installType;

#pragma warning disable IDE1006 // Benennungsstile
        /// <summary>
        /// For example, a download URL whose last segment is predict.zip gives predict.zip inside
        /// the download folder.
        /// </summary>
        protected override string DownloadFileName => System.IO.Path.Combine(InstallerOptions.Folders.DownloadFolder, System.IO.Path.GetFileName(InstallerOptions.PackageInfo.DownloadUrl));

        private string KiDownloadFileName => DownloadFileName;

        protected override bool RunInstall => true;

        private string InstallerKiArguments { get; set; }

#pragma warning restore IDE1006 // Benennungsstile

        protected override string ApplicationName => "OSIRIS";

        public EvdanorOsirisPredictInstaller(
            ILogger logger,
            IFileDownloader fileDownloader,
            IRegistryHelper registryHelper,
            IFileWrapper fileWrapper,
            IProcessUtil2 processUtil2,
            IEvdanorElevatorHelper evdanorElevatorHelper,
            IZip zip,
            IStoragePath storagePath,
            IInstallationPathHelper installationPathHelper)
            : base(logger, fileDownloader, registryHelper, fileWrapper, processUtil2, evdanorElevatorHelper, zip, storagePath, installationPathHelper)
        {
        }

        protected override bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
        {
            // A new StoragePath is created here instead of using the injected one. Its predict
            // path is joined to the folder name by string concatenation, not Path.Combine, so any
            // separator must already be part of one of the two strings.
            var storagePath = new StoragePath();
            switch (_installType)
            {
                case InstallType.Zip:
                    string source = installerLocalPath;
                    string destination = Path.GetFullPath(storagePath.GetKiPredictPath() + _unZipDir);
                    bool extractionResult = Extract(source, destination);
                    if (extractionResult == false)
                    {
                        _log.Error("Failed to unzip " + source);
                        return false;
                    }

                    return true;
                case InstallType.Exe:
                    // This branch ignores installerLocalPath and runAsAdmin; it looks up the file
                    // by name in the download folder and always goes through the elevator helper.
                    string p = Path.Combine(InstallerOptions.Folders.DownloadFolder, _exeName);
                    if (File.Exists(p) is false)
                    {
                        _log.Error("File does not exist: " + p);
                        return false;
                    }
                    return InstallWithElevator(_evdanorElevatorHelper, p, InstallerKiArguments);
                default:
                    break;
            }
            return false;

        }

        protected override bool StartInstall()
        {
            // KiDownloadFileName equals DownloadFileName, so the zip branch extracts the same file
            // that CheckDownloadedFileAsync checks.
            return Install(KiDownloadFileName, InstallerArguments, InstallAsAdmin);
        }

        protected override Task<bool> CheckDownloadedFileAsync()
        {
            // Only existence is checked; the size and content of the download are not verified.
            return Task.FromResult(File.Exists(KiDownloadFileName));
        }

        protected override bool IsInstalledAndUpToDate()
        {
            try
            {
                // The check only looks for the folder that Install extracts to, so no version is
                // compared. With _unZipDir unset, Path.Combine throws and the check is false.
                return Directory.Exists(Path.Combine(StoragePath.GetInstance().GetKiPredictPath(), Path.GetFileNameWithoutExtension(_unZipDir)));
            }
            catch (System.Exception e)
            {
                _log.Exception(e);
                return false;
            }
        }
    }
}
