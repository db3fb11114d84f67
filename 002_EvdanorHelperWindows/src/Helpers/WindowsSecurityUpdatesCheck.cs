/*
 * Checks installed Windows hotfixes against a required list. GetInstalledUpdates runs the
 * PowerShell Get-Hotfix command through the PowerShell helper and maps each returned record into a
 * WindowsHotfix. CheckRequiredUpdates reads a JSON list from SupportBaseUrl plus a fixed path, or
 * from a local file, through the base class. It keeps the entries whose OperatingSystem equals the
 * version reported by the device detector and collects those not found among the installed
 * hotfixes. The IsUpdateInstalled overloads query the installed list again on every call.
 */
using Evdanor.Helper.Components;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Helper.Windows.Interfaces;
using Evdanor.Helper.Windows.Models;
using Evdanor.Logging.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Evdanor.Helper.Windows.Helpers;

public class WindowsSecurityUpdatesCheck : SupportDownloadsBase, IWindowsSecurityUpdatesCheck
{
    private const string PS_GET_HOTFIX_COMMAND = "Get-Hotfix";
    /// <summary>
    /// Appended to SupportBaseUrl, so setting that property changes where the list is read from.
    /// </summary>
    private const string WINDOWS_UPDATES_JSON_PATH = "/static/security/windowsUpdates.json";
    private const string WINDOWS_UPDATES_JSON_LOCAL = @"C:\Evdanor\debug\windowsUpdates.json";

    private readonly ILogger _log;

    /// <summary>
    /// Base URL of the server the hotfix list is read from.
    /// </summary>
    public string SupportBaseUrl { get; set; } = @"https://support.vendor.example";

    // Components
    private readonly IDeviceInformationDetector _deviceInformationDetector;

    // Helpers
    private readonly IPowerShellHelper _powerShellHelper;
    public WindowsSecurityUpdatesCheck(ILogger logger) : base(logger)
    {
        _log = logger ?? throw new System.Exception("ILogger not initialized!");

        _deviceInformationDetector = new DeviceInformationDetector(_log);

        _powerShellHelper = new PowerShellHelper(_log);

    }

    public List<WindowsHotfix> GetInstalledUpdates()
    {
        _log.Info($"{nameof(GetInstalledUpdates)}()");


        // Get-Hotfix runs with no parameters. Its output is deserialized as a list of Root records
        // and is read only when result is true.
        var result = _powerShellHelper.RunCommandToJson<List<Models.Root>>(PS_GET_HOTFIX_COMMAND, new Dictionary<string, string>(), out var output);

        _log.Result(result, $"RunCommand: '{PS_GET_HOTFIX_COMMAND}'");

        var temp = new List<WindowsHotfix>();
        // On failure the method returns an empty list, which looks the same to callers as a
        // machine with no hotfixes.
        if (result == true)
        {
            foreach (var hf in output)
            {
                // InstalledOn may be null. The null-conditional keeps it null instead of throwing.
                var temp2 = new WindowsHotfix(hf.Caption, hf.CSName, hf.Description, hf.FixComments, hf.HotFixID, hf.InstalledBy, hf.InstalledOn?.ToString());
                temp.Add(temp2);
            }

        }

        return temp;

    }

    public bool CheckRequiredUpdates(out List<string> missingHotfixes)
    {
        _log.Info($"{nameof(CheckRequiredUpdates)}()");
        // Assigned before any return, so callers always get a non-null list, which is empty when
        // reading fails.
        missingHotfixes = new List<string>();

        // The list is read from the URL or the local path. On failure the method returns false.
        var readSuccess = base.ReadJsonFile<WindowsUpdatesChecks>(new[] { SupportBaseUrl + WINDOWS_UPDATES_JSON_PATH }, WINDOWS_UPDATES_JSON_LOCAL, out var errorMessage, out var windowsUpdatesChecks);
        if (readSuccess == false)
        {
            _log.Error("failed to read Json file 'https://support.vendor.example/static/security/windowsUpdates.json'");
            return false;
        }

        var installedHotfixes = GetInstalledUpdates();

        var windowsVersion = GetWindowsVersion();

        _log.Info($"Windows Version: '{windowsVersion}'");


        // The OS match is an exact, case-sensitive string comparison against the detector's
        // version text.
        var requiredHotfixes = windowsUpdatesChecks.RequiredHotfixes.Where(w => w.OperatingSystem == windowsVersion)
                                                                    .ToList();
        if (!requiredHotfixes.Any())
        {
            _log.Warn($"no required hotfixes for OS '{windowsVersion}' found");
            // Finding no entries for this OS counts as success, and the missing list stays empty.
            return true;

        }

        foreach (var requiredHotfix in requiredHotfixes)
        {
            // Matching uses exact string equality between the installed HotFixId and the required
            // KB name. For example, a required "KB1234567" counts as installed only if Get-Hotfix
            // reports exactly "KB1234567".
            var hotfix = installedHotfixes.FirstOrDefault(x => x.HotFixId == requiredHotfix.HotfixKbName);
            if (hotfix == null)
            {
                _log.Error($"Windows Hotfix '{requiredHotfix}' is not installed!");
                missingHotfixes.Add(requiredHotfix.HotfixKbName);
                continue;
            }
        }

        // Returns true whenever the list was read, even when hotfixes are missing. Callers must
        // inspect missingHotfixes to see the gaps.
        return true;
    }

    public bool IsUpdateInstalled(string kbName)
    {
        _log.Info($"{nameof(IsUpdateInstalled)}( " +
                  $"kbName: '{kbName}' " +
                  $")");

        var windowsVersion = GetWindowsVersion();

        var result = IsUpdateInstalled(windowsVersion, kbName);

        return result;
    }

    public bool IsUpdateInstalled(string windowsVersion, string kbName)
    {
        _log.Info($"{nameof(IsUpdateInstalled)}( " +
                  $"windowsVersion: '{windowsVersion}', " +
                  $"kbName: '{kbName}' " +
                  $")");

        // Re-runs Get-Hotfix on each call; no result is cached between calls.
        var result = GetInstalledUpdates()
                     .FirstOrDefault(x => x.HotFixId == kbName);

        return result != null;
    }

    private List<WindowsHotfix> TryPowershellReadInstalledUpdates()
    {
        return new List<WindowsHotfix>();
    }

    private string GetWindowsVersion()
    {
        return _deviceInformationDetector.GetWindowsVersion();
    }
}
