using Evdanor.Helper.Installer.Models;
using Evdanor.Helper.Installer.Models.Enums;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Interfaces;
/// <summary>
/// This interface defines a factory method for creating instances of objects that implement <see cref="IDependencyInstaller"/>.
/// </summary>
public interface IDependencyInstallerFactory
{
    /// <summary>
    /// Creates a new instance of an object that implements the <see cref="IDependencyInstaller"/> interface.
    /// </summary>
    /// <param name="package">
    /// The <see cref="InstallerPackage"/> value that represents the package to be installed.
    /// </param>
    /// <returns>
    /// A new instance of an object that implements the <see cref="IDependencyInstaller"/> interface.
    /// </returns>
    IDependencyInstaller CreateDependencyInstaller(InstallerPackage package);
}
