/*
 * Bundles the folders and package info for one installer, creating both up front so nested
 * properties can be set right away.
 */
namespace Evdanor.Helper.Installer.Models;

using Evdanor.Models;

public class InstallerOptions
{
    public Folders     Folders     { get; set; }
    public PackageInfo PackageInfo { get; set; }

    public InstallerOptions()
    {
        Folders = new Folders();
        PackageInfo = new PackageInfo();
    }
}
