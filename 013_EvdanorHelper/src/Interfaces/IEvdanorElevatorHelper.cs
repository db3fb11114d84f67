/*
 * Contract for running an executable through a settable elevator program, and for changing
 * registry values or Windows services through it; result variants report a return code and output.
 */
using Evdanor.Helper.Models.Enums;

namespace Evdanor.Helper.Interfaces
{
    public interface IEvdanorElevatorHelper
    {
        string ElevatorExe { get; set; }
        void RunWithElevator(string elevatedExe, string exeArguments);
        bool RunWithResult(string elevatedExe, string exeArguments, out int returnCode, out string output);

        void ModifyRegistryWithElevator(RegistryModifyMode registryModifyMode, string registryKeyName, string registryValueName,
            object? registryValue, RegistryValueKind registryValueKind, RegistryView registryView);
        /// <summary>
        /// Only the mode and service name are required; the others default to no binary path,
        /// display name or description, auto start type and no status wait with a zero timeout.
        /// </summary>
        bool ModifyWindowsServiceWithElevator(WindowsServiceModifyMode windowsServiceModifyMode, string windowsServiceName, 
            out int returnCode, out string output, string? binPath = null, string? displayName = null, string? description = null, 
            ScStartType startType = ScStartType.Auto, bool waitForStatus = false, int waitForStatusTimeout = 0);
    }
}
