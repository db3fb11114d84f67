using Evdanor.Helper.Installer.Models;

namespace Evdanor.Helper.Installer.Interfaces;
/// <summary>
/// This interface defines methods for detecting installed .NET CORE and .NET FRAMEWORK versions.
/// </summary>
public interface IDotNetRuntimeInstaller : IDependencyInstaller
{
    /// <summary>
    /// Detects the installed versions of .NET CORE.
    /// </summary>
    /// <returns>
    /// A list of <see cref="InstalledRuntimePackage"/> objects representing the installed .NET CORE versions.
    /// </returns>
    List<InstalledRuntimePackage> DetectDotNetCoreInstalledVersion();

    /// <summary>
    /// Detects the installed versions of .NET FRAMEWORK.
    /// </summary>
    /// <returns>
    /// A list of <see cref="InstalledRuntimePackage"/> objects representing the installed .NET FRAMEWORK versions.
    /// </returns>
    List<InstalledRuntimePackage> DetectNetFrameworkInstalledVersion();
}
