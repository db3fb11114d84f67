/*
 * Installs the Canon DR-G2 driver by extracting the downloaded archive and launching the Setup.exe
 * inside it through the elevator helper. The archive name is the last segment of the package
 * download URL. It is extracted into a folder with the same name, minus the extension, under the
 * download folder. The cleanup flags and the base elevation and admin flags are all set to false,
 * and the installed check compares against a fixed version 1.0.0.0.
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

public class CanonDrG2DriverInstaller : DependencyInstaller, ICanonDrG2DriverInstaller
{
    private const string CANON_DRIVER_APPLICATION_NAME = "Canon DR-G2 series driver";
    private const string CANON_DRIVER_EXTRACTED_EXE    = "Setup.exe";
    private const string CANON_DRIVER_INSTALLER_ARGUMENTS = "";

    protected override string ApplicationName => CANON_DRIVER_APPLICATION_NAME;
    protected override Version CompareVersionForIsInstalled => new Version(1, 0, 0, 0);
    protected override bool RunInstall => true;
    protected override bool InstallUseElevator => false;
    protected override bool InstallAsAdmin => false;
    protected override string InstallerArguments => CANON_DRIVER_INSTALLER_ARGUMENTS;

    protected override bool RunCleanUp => false;
    protected override bool CleanUpDeleteInstaller => false;
    protected override bool CleanUpRemoveDesktopIcon => false;

    /// <summary>
    /// For example, a DownloadUrl ending in DRG2Driver.zip maps to DownloadFolder\DRG2Driver.zip.
    /// An empty URL yields just the folder path, because both GetFileName and Combine pass the
    /// empty segment through.
    /// </summary>
    protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, Path.GetFileName(InstallerOptions.PackageInfo.DownloadUrl));

    public CanonDrG2DriverInstaller(ILogger                   logger, 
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
    /// The passed arguments and admin flag go unused, and Setup.exe starts with an empty argument
    /// string. Each failing step logs and returns false before anything is launched.
    /// </summary>
    protected override bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
    {
        var fileToExtract = installerLocalPath;
        // Continuing the example, DRG2Driver.zip is extracted into DownloadFolder\DRG2Driver.
        var destination   = Path.Combine(InstallerOptions.Folders.DownloadFolder, Path.GetFileNameWithoutExtension(fileToExtract));

        if (!Extract(fileToExtract, destination))
        {
            _log.Error("Failed to unzip " + fileToExtract);
            return false;
        }

        var path = Path.Combine(destination, CANON_DRIVER_EXTRACTED_EXE);
        // These checks run only after Extract has reported success, so a missing folder or a
        // missing Setup.exe is logged by its path before the launch is attempted.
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
