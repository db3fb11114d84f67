/*
 * Configures the shared .NET runtime installer base for the ASP.NET Core runtime. The base matches
 * installed runtimes listed under the package name here and runs this exe quietly without a
 * restart. Every parsed runtime entry is tagged DotNetCoreAsp.
 */
using Evdanor.Helper.Installer.Models;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Installer.Installer;

public class DotNetAspRuntimeInstaller : DotNetRuntimeInstallerBase
{
    protected override RuntimePackageName runtimePackageName { get; set; } = RuntimePackageName.DotNetCoreAsp;
    protected override string DOTNET_APPLICATION_NAME => "ASP.NET Core Runtime";
    protected override string DOTNET_PACKAGE_NAME => "Microsoft.AspNetCore.App";
    protected override string DOTNET_INSTALLER_EXE => "aspnetcore-runtime-8.0.8-win-x64.exe";
    protected override string DOTNET_INSTALLER_ARGUMENTS => "/install /quiet /norestart";
    
    public DotNetAspRuntimeInstaller(ILogger logger) : base(logger)
    {
    }
}
