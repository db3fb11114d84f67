/*
 * Configures the shared .NET runtime installer base for the desktop runtime. The base matches
 * installed runtimes listed under this package name and runs the exe quietly without a restart.
 * Every parsed runtime entry is tagged DotNetCore.
 */
using Evdanor.Helper.Installer.Models;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Installer.Installer;

public class DotNetRuntimeInstaller : DotNetRuntimeInstallerBase
{
    protected override RuntimePackageName runtimePackageName { get; set; } = RuntimePackageName.DotNetCore;
    protected override string DOTNET_APPLICATION_NAME => ".NET Desktop Runtime";
    protected override string DOTNET_PACKAGE_NAME => "Microsoft.WindowsDesktop.App";
    protected override string DOTNET_INSTALLER_EXE => "windowsdesktop-runtime-8.0.8-win-x64.exe";
    protected override string DOTNET_INSTALLER_ARGUMENTS => "/install /quiet /norestart";

    public DotNetRuntimeInstaller(ILogger logger) : base(logger)
    {
    }
}
