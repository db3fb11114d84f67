/*
 * Outcome of an update check, with Unknown as the 0 default.
 */
namespace Evdanor.Helper.Models.Enums.Windows
{
    public enum AvailableUpdateProcess
    {
        Unknown = 0,
        NotNeeded,
        WindowsUpdateAvailable,
        HardwareUpgradeNeeded
    }
}
