namespace Evdanor.Helper.Installer.Interfaces;

/// <summary>
/// Installer contract of the AI (KI) packages; it adds nothing to the usual installer members.
/// </summary>
public interface IDependencyKiInstaller : IDependencyInstaller
{
}
