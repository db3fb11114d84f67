/*
 * Applies the Canon DR-G2 firmware update by unpacking the downloaded package and launching the
 * updater executable it contains through the elevator helper. The package file name comes from the
 * end of the download URL. It is extracted into a folder of the same name without the extension
 * under the download folder. The cleanup, elevation and admin flags are false, and the installed
 * check compares against a fixed 1.0.0.0.
 */
namespace Evdanor.Helper.Installer.Installer;

using Evdanor.Config.Interfaces;
using Evdanor.Helper;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using System;
using System.IO;

public class CanonDrG2FirmwareInstaller : DependencyInstaller, ICanonDrG2DriverInstaller
{
    private const string CANON_FIRMWARE_APPLICATION_NAME = "Canon DR-G2 series firmware";
    private const string CANON_FIRMWARE_INSTALLER_EXE    = "DR-G2000series_FirmUpdater.exe";
    private const string CANON_FIRMWARE_INSTALLER_ARGUMENTS = "";

    protected override string ApplicationName => CANON_FIRMWARE_APPLICATION_NAME;
    protected override Version CompareVersionForIsInstalled => new Version(1, 0, 0, 0);
    protected override bool RunInstall => true;
    protected override bool InstallUseElevator => false;
    protected override bool InstallAsAdmin => false;
    protected override string InstallerArguments => CANON_FIRMWARE_INSTALLER_ARGUMENTS;

    protected override bool RunCleanUp => false;
    protected override bool CleanUpDeleteInstaller => false;
    protected override bool CleanUpRemoveDesktopIcon => false;

    /// <summary>
    /// Uses the last path segment of the download URL, so the local file name follows whatever the
    /// package info points to.
    /// </summary>
    protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, Path.GetFileName(InstallerOptions.PackageInfo.DownloadUrl));

    public CanonDrG2FirmwareInstaller(ILogger                   logger, 
                                      IFileDownloader           fileDownloader, 
                                      IRegistryHelper           registryHelper, 
                                      IFileWrapper              fileWrapper, 
                                      IProcessUtil2             processUtil2, 
                                      IEvdanorElevatorHelper evdanorElevatorHelper, 
                                      IZip                      zip,
                                      IStoragePath              storagePath,
                                      IInstallationPathHelper   installationPathHelper) : base(logger, 
                                                                                               fileDownloader, 
                                                                                               registryHelper, 
                                                                                               fileWrapper, 
                                                                                               processUtil2, 
                                                                                               evdanorElevatorHelper, 
                                                                                               zip, 
                                                                                               storagePath,
                                                                                               installationPathHelper)
    {
    }
    
    /// <summary>
    /// Follows the sequence extract, check the folder, check the updater executable, then launch
    /// with no arguments. The parameters passed in are not used, and every failure logs and returns
    /// false.
    /// </summary>
    protected override bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
    {
        var fileToExtract = installerLocalPath;
        // For example, a package named FirmUpdate.zip is extracted into DownloadFolder\FirmUpdate.
        var destination   = Path.Combine(InstallerOptions.Folders.DownloadFolder, Path.GetFileNameWithoutExtension(fileToExtract));

        if (!Extract(fileToExtract, destination))
        {
            _log.Error("Failed to unzip " + fileToExtract);
            return false;
        }

        var path = Path.Combine(destination, CANON_FIRMWARE_INSTALLER_EXE);
        // A missing folder is reported before the narrower check for the missing updater file.
        if (!Directory.Exists(destination))
        {
            _log.Error("Path does not exist: " + destination);
            return false;
        }

        if (!File.Exists(path))
        {
            _log.Error("File does not exist: " + path);
            return false;
        }

        return InstallWithElevator(_evdanorElevatorHelper, path, string.Empty);
    }
}
