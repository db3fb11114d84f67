/*
 * Evaluates a device against a fixed set of Windows 11 requirements, and answers related Windows
 * questions from plain strings. The compatibility check takes the OS caption, TPM version, boot-up
 * state, processor name and memory size, and turns them into nullable flags. The object-based
 * overload packs those flags into a CompatibilityCheckInformation. Separate methods map an OS
 * caption or version string to WindowsEdition, WindowsEditionExtension and WindowsVersion values,
 * and GetWindowsEol combines edition and version into an end-of-life date.
 * Processor-to-feature-release lookups are memoised in a per-instance list that grows with each
 * distinct processor name.
 */
using System.Globalization;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Helper.Models.Enums.Windows;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers;

/// <summary>
/// Helper class for checking the compatibility of Windows 11 with a given device.
/// </summary>
public class Windows11CompatibilityCheck : IWindows11CompatibilityCheck
{
    #region Constants

    /// <summary>
    /// Exact layout of the hard-coded end-of-life strings parsed by GetWindows10Eol and
    /// GetWindows11Eol; every literal there must match it, or ParseExact throws.
    /// </summary>
    private const string EOL_DATE_FORMAT = "yyyy-MM-dd";
    
    #endregion

    #region Fields

    private readonly ILogger _log;
    private readonly List<string> _unSupportedProcessors;
    private readonly List<string> _supportedProcessors;
    /// <summary>
    /// Memo for GetCompatibleUpdates, keyed by the exact, case-sensitive processor name; entries
    /// are only added, so it holds one result per distinct non-empty name this instance has seen.
    /// </summary>
    private readonly List<ProcessorCache> _processorCompatibilityCache;
    
    #endregion
    
    #region Public Properties

    /// <summary>
    /// Defines whether logging should be used or not.
    /// </summary>
    public bool EnableLogging { get; set; }

    #endregion

    /// <summary>
    /// Tries to check the Windows 11 compatibility using information.
    /// </summary>
    /// <param name="windowsDeviceInformation">WindowsDeviceInformation object containing information of the Windows device you want to evaluate.</param>
    /// <param name="compatibilityCheckInformation">CompatibilityCheckInformation determining whether device is compatible with Windows 11 or not.</param>
    /// <returns>True on success, otherwise false.</returns>
    public bool TryCheckWindows11Compatibility(WindowsDeviceInformation windowsDeviceInformation,
        out CompatibilityCheckInformation compatibilityCheckInformation)
    {
        // Created before the call so the out parameter is assigned even when the inner check
        // fails, in which case every flag copied onto it below is null. A null
        // windowsDeviceInformation throws at the property reads, outside the inner method's try
        // block.
        compatibilityCheckInformation = new CompatibilityCheckInformation();

        var result = TryCheckWindows11Compatibility(
            windowsDeviceInformation.OsCaption,
            windowsDeviceInformation.OsVersion,
            windowsDeviceInformation.ProcessorName,
            windowsDeviceInformation.PhysicalMemory,
            windowsDeviceInformation.TpmVersion,
            windowsDeviceInformation.TpmFirmwareVersion,
            windowsDeviceInformation.BootUpState,
            out var isSystemCompatible,
            out var isUpdateRequired,
            out var isUpgradeRequired,
            out var isProcessorCompatible,
            out var isTpm20Enabled,
            out var isUefiEnabled,
            out var isRamSufficient
        );

        compatibilityCheckInformation.IsSystemCompatible = isSystemCompatible;
        compatibilityCheckInformation.IsUpdateRequired = isUpdateRequired;
        compatibilityCheckInformation.IsUpgradeRequired = isUpgradeRequired;
        compatibilityCheckInformation.IsProcessorCompatible = isProcessorCompatible;
        compatibilityCheckInformation.IsTpm20Enabled = isTpm20Enabled;
        compatibilityCheckInformation.IsUefiEnabled = isUefiEnabled;
        compatibilityCheckInformation.IsRamSufficient = isRamSufficient;

        return result;
    }

    /// <summary>
    /// Tries to check the Windows 11 compatibility.
    /// </summary>
    /// <param name="osCaption">Identifies the caption of the operating system.</param>
    /// <param name="osVersion">Identifies the version of the operating system.</param>
    /// <param name="processorName">Identifies the processor name.</param>
    /// <param name="physicalMemory">Identifies the physical memory value.</param>
    /// <param name="tpmVersion">Identifies the TPM version.</param>
    /// <param name="tpmFirmwareVersion">Identifies the TPM firmware version.</param>
    /// <param name="bootUpState">Identifies the boot-up state of the computer system.</param>
    /// <param name="isSystemCompatible">Defines whether the system is compatible or not.</param>
    /// <param name="isUpdateRequired">Defines whether an update is required or not.</param>
    /// <param name="isUpgradeRequired">Defines whether an upgrade is required or not.</param>
    /// <param name="isProcessorCompatible">Defines whether the processor is compatible or not.</param>
    /// <param name="isTpm20Enabled">Defines whether TPM 2.0 is enabled or not.</param>
    /// <param name="isUefiEnabled">Defines whether UEFI is enabled or not.</param>
    /// <param name="isRamSufficient">Defines whether the system RAM is sufficient or not.</param>
    /// <returns>True on success, otherwise false.</returns>
    public bool TryCheckWindows11Compatibility(string osCaption, string osVersion, string processorName,
        ulong physicalMemory, string tpmVersion, string tpmFirmwareVersion, string bootUpState,
        out bool? isSystemCompatible, out bool? isUpdateRequired, out bool? isUpgradeRequired,
        out bool? isProcessorCompatible, out bool? isTpm20Enabled, out bool? isUefiEnabled, out bool? isRamSufficient)
    {
        // Logged at Info before any check runs, so the inputs appear in the log even when the
        // evaluation later throws.
        if (EnableLogging) _log.Info($"TryCheckWindows11Compatibility( osCaption: '{osCaption}', osVersion: '{osVersion}', processorName: '{processorName}', physicalMemory: '{physicalMemory}', tpmVersion: '{tpmVersion}', tpmFirmwareVersion: '{tpmFirmwareVersion}', bootUpState: '{bootUpState}' )");

        // Every output starts as null so that a caught exception leaves the caller with unknown
        // flags and a false return, rather than partial results.
        isSystemCompatible = null;
        isUpdateRequired = null;
        isUpgradeRequired = null;
        isTpm20Enabled = null;
        isUefiEnabled = null;
        isRamSufficient = null;
        isProcessorCompatible = null;

        try
        {
            // Starts as accepted and is cleared only when an entry of _unSupportedProcessors
            // occurs in processorName, so an empty list accepts every processor.
            var intelCpu = true;

            // Check if processor is black-listed or not.
            foreach (var info in _unSupportedProcessors)
            {
                // Case-insensitive substring match, so an entry counts wherever it appears in the
                // reported name; a null processorName throws here when the list has entries, and
                // the catch below then returns false.
                if (processorName.IndexOf(info, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    intelCpu = false;
                }

                // One match is enough to reject the processor, so the scan stops at the first hit.
                if (!intelCpu) break;
            }

            // Each of these tests treats a null input as false, and unlike the processor match
            // above they are case-sensitive.
            var isWindows10 = osCaption?.StartsWith("Microsoft Windows 10") ?? false;
            var isTpm20 = tpmVersion?.StartsWith("2.0") ?? false;
            var isUefi = bootUpState?.Contains("UEFI") ?? false;
            // The byte count is divided by 1024^3 and rounded to whole GiB before the comparison.
            // For example, 3865470566 bytes (3.6 GiB) rounds to 4 and passes, while 3.4 GiB rounds
            // to 3 and fails.
            var isRam = Math.Round(physicalMemory / (Math.Pow(1024, 3))) >= 4;
            // UEFI is reported on its own but takes no part in isCompatible; only TPM 2.0, the
            // processor test and memory decide it.
            var isCompatible = isTpm20 && intelCpu && isRam;
            // An upgrade is flagged only for a Windows 10 system that fails the requirements,
            // while isUpdateRequired below simply mirrors isWindows10.
            var isUpgrade = !isCompatible && isWindows10;

            isSystemCompatible = isCompatible;
            isUpdateRequired = isWindows10;
            isUpgradeRequired = isUpgrade;
            isProcessorCompatible = intelCpu;
            isTpm20Enabled = isTpm20;
            isUefiEnabled = isUefi;
            isRamSufficient = isRam;

            if (EnableLogging) _log.Debug($"isCompatible: {isSystemCompatible}, isUpdateRequired: {isUpdateRequired}, isUpgradeRequired: {isUpgradeRequired}, isProcessorCompatible: {isProcessorCompatible}, isTpm20Enabled: {isTpm20Enabled}, isUefiEnabled: {isUefiEnabled}, isRamSufficient: {isRamSufficient}");

            return true;
        }
        catch (Exception ex)
        {
            // The exception is logged whatever EnableLogging says, unlike the trace lines above.
            _log.Exception(ex);
            return false;
        }
    }

    /// <summary>
    /// Finds which Windows 11 feature releases list the processor. A match in the 22H2/23H2 table
    /// adds V22H2 and V23H2, and a match in the 24H2 table adds V24H2, so the result holds zero to
    /// three values. A null or empty name returns a fresh empty list and never touches the cache.
    /// </summary>
    public List<WindowsVersion> GetCompatibleUpdates(string processorName)
    {
        if (string.IsNullOrEmpty(processorName)) return [];

        var cpuCache = _processorCompatibilityCache.FirstOrDefault(p => p.ProcessorName == processorName);
        // The cached list instance itself is returned, so every caller for the same name shares
        // one list with the cache.
        if (cpuCache != null) return cpuCache.CompatibleWindowsVersions;

        var compatibilities = new List<WindowsVersion>();
        
        foreach (var win11_22H2_22H3 in Windows11CompatibilityList.SupportedProcessorsWin11_22H2_23H2)
        {
            // The word "processor" between spaces in the table's model text becomes a hyphen
            // before matching. For example, a model "X processor 100" is searched for as "X-100"
            // in the reported name.
            var preparedModel = win11_22H2_22H3.Model.Replace(" processor ", "-");
            // Manufacturer, brand and prepared model must all appear as case-sensitive substrings;
            // the first matching row adds its releases and ends the loop.
            if (processorName.Contains(win11_22H2_22H3.Manufacturer) &&
                processorName.Contains(win11_22H2_22H3.Brand) &&
                processorName.Contains(preparedModel))
            {
                compatibilities.Add(WindowsVersion.V22H2);
                compatibilities.Add(WindowsVersion.V23H2);
                break;
            }
        }
        
        foreach (var win11_24H2 in Windows11CompatibilityList.SupportedProcessorsWin11_24H2)
        {
            var preparedModel = win11_24H2.Model.Replace(" processor ", "-");
            if (processorName.Contains(win11_24H2.Manufacturer) &&
                processorName.Contains(win11_24H2.Brand) &&
                processorName.Contains(preparedModel))
            {
                compatibilities.Add(WindowsVersion.V24H2);
                break;
            }
        }
        
        // Stored even when empty, so a processor that matched nothing is not scanned again.
        _processorCompatibilityCache.Add(new ProcessorCache(processorName, compatibilities));
        
        return compatibilities;
    }
    
    /// <summary>
    /// Case-insensitive containment test on the caption, with Windows 10 tested first; an empty
    /// caption or one matching neither phrase yields Unknown.
    /// </summary>
    public WindowsEdition DetectWindowsEdition(string osCaption, string osVersion)
    {
        if (string.IsNullOrEmpty(osCaption))
            return WindowsEdition.Unknown;

        if (osCaption.ToLower().Contains("microsoft windows 10")) 
            return WindowsEdition.Windows10;

        if (osCaption.ToLower().Contains("microsoft windows 11")) 
            return WindowsEdition.Windows11;

        return WindowsEdition.Unknown;
    }

    /// <summary>
    /// Order matters because several keys are substrings of others: "pro for education" is tested
    /// before "education" and "pro", "iot enterprise" and "enterprise ltsc" before "enterprise",
    /// "pro for workstations" before "pro", and " se" before " s". For example, "Microsoft Windows
    /// 11 Pro for Education" stops at ProForEducation.
    /// </summary>
    public WindowsEditionExtension DetectWindowsEditionExtension(string osCaption, string osVersion)
    {
        if (string.IsNullOrEmpty(osCaption)) return WindowsEditionExtension.Unknown;

        if (osCaption.ToLower().Contains("business")) return WindowsEditionExtension.Business;
        if (osCaption.ToLower().Contains("pro for education")) return WindowsEditionExtension.ProForEducation;
        if (osCaption.ToLower().Contains("education")) return WindowsEditionExtension.Education;
        if (osCaption.ToLower().Contains("iot enterprise")) return WindowsEditionExtension.IoTEnterprise;
        if (osCaption.ToLower().Contains("enterprise ltsc")) return WindowsEditionExtension.EnterpriseLtsc;
        if (osCaption.ToLower().Contains("enterprise")) return WindowsEditionExtension.Enterprise;
        if (osCaption.ToLower().Contains("home")) return WindowsEditionExtension.Home;
        if (osCaption.ToLower().Contains("pro for workstations")) return WindowsEditionExtension.ProForWorkstations;
        if (osCaption.ToLower().Contains("pro")) return WindowsEditionExtension.Pro;
        if (osCaption.ToLower().Contains("iot core")) return WindowsEditionExtension.IoTCore;
        if (osCaption.ToLower().Contains(" se")) return WindowsEditionExtension.SE;
        if (osCaption.ToLower().Contains(" s")) return WindowsEditionExtension.S;

        return WindowsEditionExtension.Unknown;
    }

    public WindowsVersion DetectWindowsVersion(string osCaption, string osVersion)
    {
        // Enum.GetValues yields values in ascending underlying order, and the first whose
        // CommonHelper.GetDescription text occurs in osVersion, ignoring case, wins. A value whose
        // text is contained in another's must therefore sort after it. A null osVersion or no
        // match gives Unknown.
        foreach (WindowsVersion windowsVersion in Enum.GetValues(typeof(WindowsVersion)))
        {
            var versionName = CommonHelper.GetDescription(windowsVersion);
            if (versionName != null && osVersion != null && osVersion.ToLower().Contains(versionName.ToLower()))
                return windowsVersion;
        }
        
        return WindowsVersion.Unknown;
    }

    public DateTime? GetWindowsEol(string osCaption, string osVersion)
    {
        // An empty or null version returns null before the caption is read; past this point
        // osCaption must be non-null, because it is lowered without a check.
        if (string.IsNullOrEmpty(osVersion)) return null;

        var windowsEdition = WindowsEdition.Unknown;
        // Both tests run, so a caption containing both phrases ends up as Windows11.
        if (osCaption.ToLower().Contains("microsoft windows 10")) windowsEdition = WindowsEdition.Windows10;
        if (osCaption.ToLower().Contains("microsoft windows 11")) windowsEdition = WindowsEdition.Windows11;

        var windowsVersion = DetectWindowsVersion(osCaption, osVersion);

        return GetWindowsEol(windowsEdition, windowsVersion);
    }

    /// <summary>
    /// An Unknown edition yields DateTime.MinValue rather than null, while a known edition with an
    /// unlisted version yields null; any other edition value also yields null.
    /// </summary>
    public DateTime? GetWindowsEol(WindowsEdition windowsEdition, WindowsVersion windowsVersion)
    {
        if (windowsEdition == WindowsEdition.Unknown) return DateTime.MinValue;
        if (windowsEdition == WindowsEdition.Windows10) return GetWindows10Eol(windowsVersion);
        if (windowsEdition == WindowsEdition.Windows11) return GetWindows11Eol(windowsVersion);
        
        return null;
    }

    /// <summary>
    /// Each listed Windows 10 release maps to a fixed date, parsed with EOL_DATE_FORMAT under the
    /// invariant culture so the result does not depend on the machine's locale; versions without a
    /// case give null.
    /// </summary>
    private DateTime? GetWindows10Eol(WindowsVersion windowsVersion)
    {
        switch (windowsVersion)
        {
            case WindowsVersion.V22H2:
                return DateTime.ParseExact("2025-10-14", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V21H2:
                return DateTime.ParseExact("2023-06-13", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V21H1:
                return DateTime.ParseExact("2022-12-13", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V20H2:
                return DateTime.ParseExact("2022-05-10", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V2004:
                return DateTime.ParseExact("2021-12-14", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V1909:
                return DateTime.ParseExact("2021-05-11", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V1903:
                return DateTime.ParseExact("2020-12-08", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V1809:
                return DateTime.ParseExact("2020-11-10", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V1803:
                return DateTime.ParseExact("2019-11-12", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V1709:
                return DateTime.ParseExact("2019-04-09", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V1703:
                return DateTime.ParseExact("2018-10-09", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V1607:
                return DateTime.ParseExact("2018-04-10", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V1511:
                return DateTime.ParseExact("2017-10-10", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V1507:
                return DateTime.ParseExact("2017-05-09", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.Unknown:
            default:
                return null;
        }
    }
    
    /// <summary>
    /// Same scheme for Windows 11 releases; a version that only has a Windows 10 case, such as
    /// V1909, falls to default here and yields null.
    /// </summary>
    private DateTime? GetWindows11Eol(WindowsVersion windowsVersion)
    {
        switch (windowsVersion)
        {
            case WindowsVersion.V25H2:
                return DateTime.ParseExact("2027-10-12", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V24H2:
                return DateTime.ParseExact("2026-10-13", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V23H2:
                return DateTime.ParseExact("2025-11-11", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V22H2:
                return DateTime.ParseExact("2024-10-08", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.V21H2:
                return DateTime.ParseExact("2023-10-10", EOL_DATE_FORMAT, CultureInfo.InvariantCulture);
            case WindowsVersion.Unknown:
            default:
                return null;
        }
    }
}
