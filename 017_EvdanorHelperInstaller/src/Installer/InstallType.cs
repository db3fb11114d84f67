/*
 * Two kinds of installer payload: a zip archive or an executable.
 */
namespace Evdanor.Helper.Installer.Installer;

public enum InstallType
{
    Zip
    , Exe
}
