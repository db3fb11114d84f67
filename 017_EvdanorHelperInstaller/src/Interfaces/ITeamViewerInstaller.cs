namespace Evdanor.Helper.Installer.Interfaces;

/// <summary>
/// TeamViewer installer contract (x86 and x64); it adds nothing to the usual installer members.
/// </summary>
public interface ITeamViewerInstaller : IDependencyInstaller
{
}
