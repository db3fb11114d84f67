/*
 * Contract for judging Windows 11 compatibility and end of life from device data: edition, edition
 * extension and version are detected from OS caption and version strings, and end-of-life dates
 * and compatible updates derive from those or the processor name.
 */
using Evdanor.Helper.Models;
using Evdanor.Helper.Models.Enums.Windows;

namespace Evdanor.Helper.Interfaces
{
    public interface IWindows11CompatibilityCheck
    {
        bool EnableLogging { get; set; }
        bool TryCheckWindows11Compatibility(WindowsDeviceInformation windowsDeviceInformation, out CompatibilityCheckInformation compatibilityCheckInformation);
        /// <summary>
        /// This overload reports each check as a nullable bool, so any single result can come back
        /// null instead of true or false.
        /// </summary>
        bool TryCheckWindows11Compatibility(string? osCaption, string? osVersion, string? processorName, ulong physicalMemory, string? tpmVersion, string? tpmFirmwareVersion, string? bootUpState,
            out bool? isSystemCompatible, out bool? isUpdateRequired, out bool? isUpgradeRequired, out bool? isProcessorCompatible, out bool? isTpm20Enabled, out bool? isUefiEnabled, out bool? isRamSufficient);

        WindowsEdition DetectWindowsEdition(string? osCaption, string? osVersion);
        WindowsEditionExtension DetectWindowsEditionExtension(string? osCaption, string? osVersion);
        WindowsVersion DetectWindowsVersion(string? osCaption, string? osVersion);

        DateTime? GetWindowsEol(string? osCaption, string? osVersion);
        DateTime? GetWindowsEol(WindowsEdition windowsEdition, WindowsVersion windowsVersion);
        List<WindowsVersion> GetCompatibleUpdates(string? processorName);
    }
}
