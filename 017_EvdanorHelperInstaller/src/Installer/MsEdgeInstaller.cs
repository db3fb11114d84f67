/*
 * Configures the generic dependency installer for the browser package: the registry key, an
 * elevated admin install, and cleanup of the installer and the desktop link. The download path is
 * the download folder combined with INSTALLER_EXE. The install step is overridden so that the
 * downloaded file always runs through the elevator helper.
 */
using System.IO;
using Evdanor.Config.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Installer;

public class MsEdgeInstaller : DependencyInstaller
{
    private const string APPLICATION_NAME = @"Microsoft Edge";
    private const string INSTALLER_EXE = @"TeamViewer_Setup.exe";
    private const string INSTALLER_ARGUMENTS = @"/S /norestart";
    private const string REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Edge";
    private const string TEAMVIEWER_REGISTRY_VALUE = @"Version";
    private const string TEAMVIEWER_DESKTOP_LINK_NAME = @"Microsoft Edge.lnk";
    
    public MsEdgeInstaller(ILogger logger, IFileDownloader fileDownloader, IRegistryHelper registryHelper, IFileWrapper fileWrapper,
        IProcessUtil2 processUtil2, IEvdanorElevatorHelper evdanorElevatorHelper, IZip zip, IStoragePath storagePath, IInstallationPathHelper installationPathHelper): base(logger, fileDownloader, registryHelper, fileWrapper, processUtil2, evdanorElevatorHelper, zip, storagePath, installationPathHelper)
    {
    }

    protected override string ApplicationName => APPLICATION_NAME;
    protected override string RegistryKey => REGISTRY_KEY;
    protected override bool RunInstall => true;
    protected override bool InstallUseElevator => true;
    protected override bool InstallAsAdmin => true;
    protected override string InstallerExe => INSTALLER_EXE;
    protected override string InstallerArguments => INSTALLER_ARGUMENTS;
    protected override bool RunCleanUp =>true;
    protected override bool CleanUpDeleteInstaller => true;
    protected override bool CleanUpRemoveDesktopIcon => true;
    
    protected override string DownloadFileName { get { return Path.Combine(InstallerOptions.Folders.DownloadFolder, INSTALLER_EXE); } }



    /// <summary>
    /// Calls InstallWithElevator with the elevator helper from the constructor, DownloadFileName
    /// and InstallerArguments. InstallAsAdmin is not passed in this call, and the method returns
    /// whatever InstallWithElevator reports.
    /// </summary>
    protected override bool StartInstall()
    {
        return InstallWithElevator(_evdanorElevatorHelper, DownloadFileName, InstallerArguments);
    }
}
