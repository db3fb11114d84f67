namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Finds the installed Evdanor programs and keeps their paths in the registry.
    /// </summary>
    public interface IInstallationPathHelper
    {
        string EvdanorElevatorExe { get; }
        string EvdanorUpdaterExe { get; }
        string UpdatesInstallPath { get; }
        string ElevatorExe { get; set; }
        string? GetEvdanorElevator();
        string? GetEvdanorUpdater();
        bool UpdateRegistryValue(string registryValueName, string value, bool useElevator = true);
    }
}
