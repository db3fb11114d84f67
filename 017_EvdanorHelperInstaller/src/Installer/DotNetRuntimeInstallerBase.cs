/*
 * Shared base for .NET runtime installers: subclasses name the package, the installer exe and its
 * arguments, and this class decides whether an install is needed. IsInstalledAndUpToDate calls
 * DetectDotNetCoreInstalledVersion, which runs dotnet.exe --list-runtimes through the process
 * helper when that exe exists. Each output line is parsed into an InstalledRuntimePackage, and the
 * results are filtered by package name and compared with the package version. A separate registry
 * reader reports the installed .NET Framework 4.x release and maps it to a name. The overrides
 * request an elevated install and cleanup of the installer and the desktop icon.
 */
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Installer.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.Helper.Installer.Installer;

public abstract class DotNetRuntimeInstallerBase : DependencyInstaller, IDotNetRuntimeInstaller
{
    protected const string NET_FRAMEWORK_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";
    protected const string NET_FRAMEWORK_REGISTRY_VALUE = "Release";

    /// <summary>
    /// Tag stamped on every entry that ParseInstalledDotNetRuntimes creates. Each subclass supplies
    /// its own value.
    /// </summary>
    protected abstract RuntimePackageName runtimePackageName { get; set; }

    protected override string ApplicationName => DOTNET_APPLICATION_NAME;
    protected abstract string DOTNET_APPLICATION_NAME { get; }
    protected abstract string DOTNET_PACKAGE_NAME { get; }
    protected abstract string DOTNET_INSTALLER_EXE { get; }
    protected abstract string DOTNET_INSTALLER_ARGUMENTS { get; }

    /// <summary>
    /// Virtual fixed path to dotnet.exe. If no file exists there, detection returns an empty list
    /// and the runtime counts as not installed.
    /// </summary>
    protected virtual string DOTNET_EXE { get; } = @"C:\program files\dotnet\dotnet.exe";

    protected override Version CompareVersionForIsInstalled => InstallerOptions.PackageInfo.Version;
    protected override bool RunInstall => true;
    protected override bool InstallUseElevator => true;
    protected override bool InstallAsAdmin => false;
    
    protected override string InstallerExe => DOTNET_INSTALLER_EXE;
    protected override string InstallerArguments => DOTNET_INSTALLER_ARGUMENTS;

    protected override bool RunCleanUp => true;
    protected override bool CleanUpDeleteInstaller => true;
    protected override bool CleanUpRemoveDesktopIcon => true;
    
    protected override string DownloadFileName { get { return System.IO.Path.Combine(InstallerOptions.Folders.DownloadFolder, DOTNET_INSTALLER_EXE); } }

    public DotNetRuntimeInstallerBase(ILogger logger) : base(logger)
    {
    }

    /// <summary>
    /// Returns true when any listed runtime named DOTNET_PACKAGE_NAME has a version at or above the
    /// package version after VersionHelper.GetVersionWithoutRevision. If that yields 8.0.8, then an
    /// installed 8.0.10 passes and 8.0.7 does not. An empty list gives false, so the install runs.
    /// </summary>
    protected override bool IsInstalledAndUpToDate()
    {
        var notInstalledOrNotUpToDate = false;
        var compareVersion = VersionHelper.GetVersionWithoutRevision(InstallerOptions.PackageInfo.Version);
        var installed = DetectDotNetCoreInstalledVersion().Where((p) => p.Name == DOTNET_PACKAGE_NAME ).ToList();

        foreach (var runtimeVersion in  installed)
        {
            if (runtimeVersion.Name != DOTNET_PACKAGE_NAME)
                continue;

            // System.Version compares component by component, numerically, so 8.0.10 ranks above
            // 8.0.9.
            if (runtimeVersion.Version >= compareVersion)
            {
                notInstalledOrNotUpToDate =  true;
                break;
            }
        }
        return notInstalledOrNotUpToDate;
    }

    /// <summary>
    /// Detects installed .Net Core Versions
    /// Reference URL: https://learn.microsoft.com/de-de/dotnet/core/versions/selection
    /// </summary>
    /// <returns></returns>
    public List<InstalledRuntimePackage> DetectDotNetCoreInstalledVersion()
    {
        _log.Info();

        // override for .net Versions greater then 5.0
        // result line e.g.: "Microsoft.NETCore.App 6.0.1 [C:\Program Files\dotnet\shared\Microsoft.NETCore.App]"
        if (_fileWrapper.Exists(DOTNET_EXE))
        {
            List<string> installed;
            // The output lines come back in installed. Any exit code other than 0 falls through to
            // the warning and an empty list.
            var result = _processUtil2.RunProcess(DOTNET_EXE, "--list-runtimes", out installed);
            if (result == 0)
            {
                return ParseInstalledDotNetRuntimes(installed);
            }
        }

        _log.Warn("No installed dotNet-Core runtimes found");
        return new List<InstalledRuntimePackage>();
    }

    /// <summary>
    /// Parse the command result of dotNetRuntime Query
    /// Output looks like: ("Microsoft.AspNetCore.App 8.0.2 [C:\Program Files\dotnet\shared\Microsoft.AspNetCore.App]");
    /// </summary>
    /// <param name="installed"></param>
    /// <returns></returns>
    protected List<InstalledRuntimePackage> ParseInstalledDotNetRuntimes(List<string> installed)
    {
        var list = new List<InstalledRuntimePackage>();
        foreach (var installedRuntime in installed)
        {
            try
            {
                // Prerelease lines are dropped, so a preview runtime never counts as installed.
                if (installedRuntime.Contains("-preview"))
                    continue;

                // Huge workaround
                if (installedRuntime.Contains("-rc."))
                    continue;

                // The limit of 3 keeps the bracketed path whole even when it contains spaces. For
                // example, "Microsoft.NETCore.App 6.0.1 [C:\Program Files\...]" splits into a
                // name, "6.0.1" and the path, and the path then has its brackets removed.
                var installedSplit = installedRuntime.Split(' ', 3);
                // A line with fewer than three parts, or a version that Version.Parse rejects,
                // throws here. The catch logs it, skips only that line and continues with the
                // rest.
                var package = new InstalledRuntimePackage(runtimePackageName, installedSplit[0], Version.Parse(installedSplit[1]), installedSplit[2].Replace("[", "").Replace("]", ""));

                list.Add(package);
                _log.Verbose(package.ToString());
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }
        }

        return list;
    }

    /// <summary>
    /// Detect the installed version of .NET Framework.
    /// See Url (https://learn.microsoft.com/de-de/dotnet/framework/migration-guide/how-to-determine-which-versions-are-installed#minimum-version)
    /// </summary>
    /// <returns></returns>
    public List<InstalledRuntimePackage> DetectNetFrameworkInstalledVersion()
    {
        _log.Info();
        // Always returns a one-element list. Fields whose registry value is missing or null keep
        // their defaults.
        var installedVersion = new InstalledRuntimePackage { RuntimePackageName = RuntimePackageName.DotNetCoreAsp };

        object? release;
        if (_registryHelper.TryGetRegistryValue(NET_FRAMEWORK_REGISTRY_KEY, NET_FRAMEWORK_REGISTRY_VALUE, null, out release))
        {
            if (release != null)
            {
                _log.Verbose("found Release: " + release, VerbosityLevel.Low);
                // The cast needs the registry value to be a boxed int. Any other type throws here,
                // and this method does not catch it. The Version.Parse below likewise throws on a
                // malformed string.
                installedVersion.Release = (int)release;
                installedVersion.Name = ParseDotNetFrameworkRelease(installedVersion.Release);
            }
        }

        object? installPath;
        if (_registryHelper.TryGetRegistryValue(NET_FRAMEWORK_REGISTRY_KEY, "InstallPath", null, out installPath))
        {
            if (installPath != null)
            {
                _log.Verbose("found InstallPath: " + installPath, VerbosityLevel.Low);
                installedVersion.InstallationPath = (string)installPath;
            }
        }

        object? version;
        if (_registryHelper.TryGetRegistryValue(NET_FRAMEWORK_REGISTRY_KEY, "Version", null, out version))
        {
            if (version != null)
            {
                _log.Verbose("found Version: " + version, VerbosityLevel.Low);
                installedVersion.Version = Version.Parse((string)version);
            }
        }

        _log.Verbose(installedVersion.ToString());
        return new List<InstalledRuntimePackage>(){ installedVersion };
    }
    

    /// <summary>
    /// https://learn.microsoft.com/de-de/dotnet/framework/migration-guide/how-to-determine-which-versions-are-installed
    /// </summary>
    /// <param name="release"></param>
    /// <returns></returns>
    protected string ParseDotNetFrameworkRelease(int release)
    {
        // Thresholds are tested in ascending order and each match overwrites the result, so the
        // name belongs to the highest threshold not above the release. For example, 461000 passes
        // 460798 but not 461308, giving ".NET Framework 4.7". Anything below 378389 returns an
        // empty string.
        var result = "";
        if (release >= 378389)      
        {
            result = ".NET Framework 4.5";
        }

        if (release >= 378675)      
        {
            result = ".NET Framework 4.5.1";
        }
        if (release >= 379893)      
        {
            result = ".NET Framework 4.5.2";
        }

        if (release >= 393295)      
        {
            result = ".NET Framework 4.6";
        }
        if (release >= 394254)      
        {
            result = ".NET Framework 4.6.1";
        }
        if (release >= 394802)
        {
            result = ".NET Framework 4.6.2";
        }

        if (release >= 460798)      
        {
            result = ".NET Framework 4.7";
        }
        if (release >= 461308)      
        {
            result = ".NET Framework 4.7.1";
        }
        if (release >= 461808)      
        {
            result = ".NET Framework 4.7.2";
        }

        if (release >= 528040)      
        {
            result = ".NET Framework 4.8";
        }
        if (release >= 533320)      
        {
            result = ".NET Framework 4.8.1";
        }

        return result;
    }
}
