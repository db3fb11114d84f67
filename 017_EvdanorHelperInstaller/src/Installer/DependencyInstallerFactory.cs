/*
 * Builds installer objects for dependency packages from one set of shared helpers. The constructor
 * takes the helpers and throws an Exception for any null one. It then fetches the storage path
 * singleton, and InitDependencies fills the references the constructor can leave empty.
 * CreateDependencyInstaller maps each InstallerPackage value to a concrete installer and hands
 * every one the same helper instances, so all installers made by one factory share the logger,
 * downloader, registry and file helpers. The Terra package also reads a download URL, which must
 * be set through SetDownloadLink before that installer is created.
 */
using Evdanor.Config;
using Evdanor.Config.Configuration;
using Configuration = Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;
using Evdanor.Helper.Components;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Installer.Models.Enums;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Installer;

public class DependencyInstallerFactory : IDependencyInstallerFactory
{
    private readonly ILogger _log;
    private IFileDownloader _fileDownloader;
    private IRegistryHelper _registryHelper;
    private IFileWrapper _fileWrapper;
    private IProcessUtil2 _processUtil2;
    private IEvdanorElevatorHelper _evdanorElevatorHelper;
    private IAutostartHelper _autostartHelper;
    private IZip _zip;
    private IStoragePath _storagePath;
    private IInstallationPathHelper _installationPathHelper;

    /// <summary>
    /// The constructor never assigns this field, so InitDependencies always creates it. It goes
    /// only to the three installers whose constructors list it (SetDpi, EvdanorPin and AnyDesk).
    /// </summary>
    private IEvdanorDefaultLinks _evdanorDefaultLinks;

    //Terra
    private string _downloadUrl;

    /// <summary>
    /// Arguments are checked in field order, and the first null one throws a plain Exception naming
    /// its interface, so no factory is returned. The storage path is not a parameter.
    /// </summary>
    public DependencyInstallerFactory(ILogger logger, IFileDownloader fileDownloader, IRegistryHelper registryHelper, IFileWrapper fileWrapper, IProcessUtil2 processUtil2, IEvdanorElevatorHelper evdanorElevatorHelper, IZip zip, IAutostartHelper autostartHelper, IInstallationPathHelper installationPathHelper)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _fileDownloader = fileDownloader ?? throw new Exception("IFileDownloader not initialized!");
        _registryHelper = registryHelper ?? throw new Exception("IRegistryHelper not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
        _processUtil2 = processUtil2 ?? throw new Exception("IProcessUtil2 not initialized!");
        _evdanorElevatorHelper = evdanorElevatorHelper ?? throw new Exception("IEvdanorElevatorHelper not initialized!");
        _zip = zip ?? throw new Exception("IZip not initialized!");
        // The storage path comes from the configuration singleton, not from the parameter list.
        _storagePath = Configuration.StoragePath.GetInstance();
        _autostartHelper = autostartHelper ?? throw new Exception("IAutostartHelper not initialized!");
        _installationPathHelper = installationPathHelper ?? throw new Exception("IInstallationPathHelper not initialized!");

        // This runs last, after every assignment above, so its fallbacks act only on fields that
        // are still null. Each injected helper was already null-checked, so only _storagePath (if
        // GetInstance returned null) and _evdanorDefaultLinks can take their branch here.
        InitDependencies();
    }

    /// <summary>
    /// The URL is read only when a Terra installer is created and is passed to it at that moment.
    /// Calling this afterwards does not change installers already made, and if it is never called
    /// the Terra installer receives null.
    /// </summary>
    public void SetDownloadLink(string downloadUrl)
    {
        _downloadUrl = downloadUrl;
    }

    /// <summary>
    /// Defaults are built in dependency order. Helpers that later constructors need, such as
    /// _processUtil2 for the elevator helper and _fileWrapper for the zip, autostart and
    /// installation path helpers, are filled first.
    /// </summary>
    private void InitDependencies()
    {
        if (_fileDownloader == null)
        {
            _fileDownloader = new FileDownloader(_log);
        }

        if (_registryHelper == null)
        {
            _registryHelper = new RegistryHelper(_log);
        }
        
        if (_fileWrapper == null)
        {
            _fileWrapper = new FileWrapper();
        }
        
        if (_processUtil2 == null)
        {
            _processUtil2 = new ProcessUtil2(_log);
        }

        if (_evdanorElevatorHelper == null)
        {
            _evdanorElevatorHelper = new EvdanorElevatorHelper(_log, _processUtil2);
        }
        
        if (_zip == null)
        {
            _zip = new Zip(_log, _fileWrapper);
        }

        if (_storagePath == null)
        {
            _storagePath = Configuration.StoragePath.GetInstance();
        }

        if (_autostartHelper == null)
        {
            _autostartHelper = new AutostartHelper(_log, _fileWrapper);
        }
        
        if (_installationPathHelper == null)
        {
            _installationPathHelper = new InstallationPathHelper(_log, _registryHelper, _fileWrapper);
        }

        if (_evdanorDefaultLinks == null)
        {
            _evdanorDefaultLinks = new EvdanorDefaultLinks(_log);
        }
    }
    

    /// <summary>
    /// Returns a new installer on every call and never caches one. The argument sets differ: some
    /// installers get only the logger, while others get the full helper set plus the autostart
    /// helper, the default links or the download URL.
    /// </summary>
    public IDependencyInstaller? CreateDependencyInstaller(InstallerPackage package)
    {
        _log.Info($"CreateDependencyInstaller( Packages: {package} )");

        switch (package)
        {
            case InstallerPackage.CanonDrG2Driver:
                return new CanonDrG2DriverInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip,  _storagePath, _installationPathHelper);   
            
            case InstallerPackage.CanonDrG2Firmware:
                return new CanonDrG2FirmwareInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper);   
            
            case InstallerPackage.CanonDrUnificationTool:
                return new CanonDrUnificationToolInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper);   
            
            case InstallerPackage.DatevSiPa:
                return new DatevSiPaInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper);
            
            case InstallerPackage.SetDpi:
                return new SetDpiInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _autostartHelper, _evdanorDefaultLinks, _storagePath, _installationPathHelper);

            case InstallerPackage.WebView2Runtime:
                return new WebView2RuntimeInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper); 
                        
            case InstallerPackage.EvdanorOsirisPredict:
                return new EvdanorOsirisPredictInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper); 
            
            case InstallerPackage.PsWindowsUpdates:
                return new PsWindowsUpdatesInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper); 
            
            case InstallerPackage.DatevSecurePasswd:
                return new DatevPinToolInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper, _autostartHelper); 

            case InstallerPackage.DotNetRuntime:
                return new DotNetRuntimeInstaller(_log);

            case InstallerPackage.DotNetAspRuntime:
                return new DotNetAspRuntimeInstaller(_log);

            case InstallerPackage.EvdanorPin:
                return new EvdanorPinInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper, _autostartHelper, _evdanorDefaultLinks);
            
            case InstallerPackage.AnyDesk:
                return new AnyDeskInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper, _evdanorDefaultLinks);

            case InstallerPackage.RustDeskClient:
                return new RustDeskClientInstaller(_log);

            case InstallerPackage.MsEdge:
                return new MsEdgeInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper);

            case InstallerPackage.Terra:
                return new TerraInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper, _processUtil2, _evdanorElevatorHelper, _zip, _storagePath, _installationPathHelper, _downloadUrl);

            case InstallerPackage.NotepadPlusPlus:
                return new NotepadPlusPlusInstaller(_log);
            
            case InstallerPackage.SecureBootChecker:
                return new SecureBootCheckerInstaller(_log);

            // Any package value without a case, including undefined enum values, yields null, so
            // callers must check the result.
            default:
                return null;
        }
    }
    
}
