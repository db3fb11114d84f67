/*
 * Installs the Canon DR UnificationTool by extracting a fixed-name zip in the download folder and
 * running the extracted executable directly through the process utility, without the elevator
 * helper. Unlike the other Canon installers, the download file name is the constant zip name
 * rather than a name taken from the URL. InstallerExe is overridden to that same zip. The cleanup
 * and elevation flags are false, and the installed check uses a fixed version 1.0.0.0.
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

public class CanonDrUnificationToolInstaller : DependencyInstaller, ICanonDrG2DriverInstaller
{
    private const string CANON_UNIFICATION_TOOL_APPLICATION_NAME = "Canon DR UnificationTool";
    private const string CANON_UNIFICATION_TOOL_INSTALLER_ZIP    = "DR-UnificationTool.zip";
    private const string CANON_UNIFICATION_TOOL_EXTRACTED_EXE    = "DRUnificationTool.exe";
    private const string CANON_UNIFICATION_TOOL_INSTALLER_ARGUMENTS = "";

    protected override string ApplicationName => CANON_UNIFICATION_TOOL_APPLICATION_NAME;
    protected override Version CompareVersionForIsInstalled => new Version(1, 0, 0, 0);

    protected override bool RunInstall => true;
    protected override bool InstallUseElevator => false;
    protected override bool InstallAsAdmin => false;

    protected override string InstallerExe => CANON_UNIFICATION_TOOL_INSTALLER_ZIP;
    protected override string InstallerArguments => CANON_UNIFICATION_TOOL_INSTALLER_ARGUMENTS;

    protected override bool RunCleanUp => false;
    protected override bool CleanUpDeleteInstaller => false;
    protected override bool CleanUpRemoveDesktopIcon => false;

    /// <summary>
    /// Always DownloadFolder\DR-UnificationTool.zip, whatever DownloadUrl holds.
    /// </summary>
    protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, CANON_UNIFICATION_TOOL_INSTALLER_ZIP);


    public CanonDrUnificationToolInstaller(ILogger                   logger, 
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
    /// Returns false only when starting the process throws, and true in every other case.
    /// </summary>
    protected override bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
    {
        var fileToExtract = installerLocalPath;
        // With the fixed zip name this resolves to DownloadFolder\DR-UnificationTool.
        var destination   = Path.Combine(InstallerOptions.Folders.DownloadFolder, Path.GetFileNameWithoutExtension(fileToExtract));

        // The return value of Extract is discarded, so the run below is attempted whether or not
        // extraction reported success.
        _ = Extract(fileToExtract, destination);

        try
        {
            var path = Path.Combine(destination, CANON_UNIFICATION_TOOL_EXTRACTED_EXE);
            var args = CANON_UNIFICATION_TOOL_INSTALLER_ARGUMENTS;
            // Starts the tool with an empty argument string and discards the out value, so only an
            // exception counts as failure here.
            _processUtil2.RunProcess(path, args, false, out _, false);
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }
        return true;
    }
}
