/*
 * Adds a settable run result to the common installer contract.
 */
using Evdanor.Helper.Installer.Models;

namespace Evdanor.Helper.Installer.Interfaces;

public interface IDatevSiPaInstaller: IDependencyInstaller
{
    InstallerResult InstallerResult { get; set; }
}
