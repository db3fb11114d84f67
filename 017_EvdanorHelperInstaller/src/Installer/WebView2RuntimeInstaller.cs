/*
 * Sets up the shared dependency installer for the WebView2 runtime and adds a direct registry
 * check for it. The overriding properties give the base class the application name, the registry
 * key and value, the installer path in the download folder, the silent arguments, and the install
 * and clean-up flags. The version for the inherited installed check comes from
 * InstallerOptions.PackageInfo. IsWebView2RuntimeInstalled works outside that flow: it reads the
 * version string under the constant registry key and compares it with a version the caller passes,
 * such as WebView2RequiredVersion.
 */
using Evdanor.Config.Interfaces;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Installer.Models;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging;
using Evdanor.Logging.Interfaces;
using Evdanor.Models;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Installer;

public class WebView2RuntimeInstaller : DependencyInstaller, IWebView2RuntimeInstaller
{
    private const string WEBVIEW2_RUNTIME_APPLICATION_NAME = "WebView-Runtime";
    private const string WEBVIEW2_RUNTIME_INSTALLER_EXE = "MicrosoftEdgeWebView2RuntimeInstallerX64.exe";
    private const string WEBVIEW2_RUNTIME_INSTALLER_ARGUMENTS = "/silent /install";

    /// <summary>
    /// Minimum version returned by WebView2RequiredVersion. It is separate from the package version
    /// that the inherited check compares against.
    /// </summary>
    private const string WEBVIEW2_RUNTIME_MIN_REQUIRED_VERSION = "92.0.902.55"; 
    private const string WEBVIEW2_RUNTIME_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
    private const string WEBVIEW2_RUNTIME_REGISTRY_VALUE = "pv";
   
    protected override string ApplicationName => WEBVIEW2_RUNTIME_APPLICATION_NAME;
    protected override string RegistryKey => @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
    protected override string RegistryValue => @"pv";

    /// <summary>
    /// Read on each access, so InstallerOptions and its PackageInfo must be set before the base
    /// class asks for it, or the access throws a NullReferenceException.
    /// </summary>
    protected override Version CompareVersionForIsInstalled => InstallerOptions.PackageInfo.Version;
    protected override bool RunInstall => true;
    protected override bool InstallUseElevator => true;
    protected override bool InstallAsAdmin => false;
    /// <summary>
    /// /silent /install : Installiert ohne Anzeige des Installationsassistenten. Eine Klickschlacht ist somit nicht vorhanden.
    /// </summary>
    protected override string InstallerArguments => WEBVIEW2_RUNTIME_INSTALLER_ARGUMENTS;

    public Version WebView2RequiredVersion
    {
        get
        {
            // Parsed on every read, so each access returns a new Version equal to 92.0.902.55.
            return Version.Parse(WEBVIEW2_RUNTIME_MIN_REQUIRED_VERSION);
        }
    }

    /// <summary>
    /// Depends on InstallerOptions.Folders, so it is only valid after the options are set.
    /// </summary>
    protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, WEBVIEW2_RUNTIME_INSTALLER_EXE);
    protected override bool RunCleanUp => true;
    protected override bool CleanUpDeleteInstaller => true;

    public WebView2RuntimeInstaller(ILogger logger,IFileDownloader fileDownloader, IRegistryHelper registryHelper, IFileWrapper fileWrapper, IProcessUtil2 processUtil2, IEvdanorElevatorHelper evdanorElevatorHelper, IZip zip, IStoragePath storagePath, IInstallationPathHelper installationPathHelper) : base (logger,fileDownloader,registryHelper,fileWrapper,processUtil2,evdanorElevatorHelper,zip, storagePath,installationPathHelper)
    {
    }

    /// <summary>
    /// zentrale Prüfung der Installation der WebView2 Runtime.
    /// 1. wird die Version der Runtime vom Registry geholt und verglichen mit der requiredVersion
    /// </summary>
    public bool IsWebView2RuntimeInstalled(Version requiredVersion)
    {
        _log.Info("IsWebView2RuntimeInstalled");
                    
        // A failed read is logged but does not return. The null check below decides the result and
        // treats a missing value as not installed.
        if (!_registryHelper.TryGetRegistryValue(WEBVIEW2_RUNTIME_REGISTRY_KEY, WEBVIEW2_RUNTIME_REGISTRY_VALUE, null, out var version))
        {
            _log.Error($"could not fetch Windows Registry for Key: {WEBVIEW2_RUNTIME_REGISTRY_KEY} and Value {WEBVIEW2_RUNTIME_REGISTRY_VALUE}");
        }

        if (version != null)
        {
            // Going through ToString accepts whatever value type the helper returns. A string that
            // is not a valid version makes Version.Parse throw.
            Version registryVersion = Version.Parse(version.ToString());
            _log.Debug($"registryVersion: {registryVersion}");

            if (requiredVersion <= registryVersion) return true;
        }
        else
        {
            return false;
        }
        
        return false;
    }
}
