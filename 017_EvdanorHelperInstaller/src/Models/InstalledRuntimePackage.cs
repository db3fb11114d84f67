/*
 * Describes a runtime package found on the machine: its enum kind, name, version, release number
 * and installation path. Constructors cover the common sets of fields, and ToString formats all of
 * them for logging.
 */
namespace Evdanor.Helper.Installer.Models;

using System;

public class InstalledRuntimePackage
{
    public RuntimePackageName RuntimePackageName { get; set; }
    public string             Name               { get; set; }
    public Version            Version            { get; set; }
    public int                Release            { get; set; }
    public string             InstallationPath   { get; set; }
    public InstalledRuntimePackage() { }

    /// <summary>
    /// This constructor leaves RuntimePackageName at its enum default and Release at 0.
    /// </summary>
    public InstalledRuntimePackage(string name, Version version, string installationPath)
    {
        Name             = name;
        Version          = version;
        InstallationPath = installationPath;
    }

    public InstalledRuntimePackage(RuntimePackageName runtimePackageName, string name, Version version, string installationPath)
    {
        RuntimePackageName = runtimePackageName;
        Name               = name;
        Version            = version;
        InstallationPath   = installationPath;
    }

    public override string ToString()
    {
        return $"InstalledRuntimePackage - RuntimePackageName: '{RuntimePackageName}', Name: '{Name}', Version: '{Version}', " +
               $"Release: '{Release}', InstallationPath: '{InstallationPath}'";
    }
}
