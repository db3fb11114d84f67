/*
 * Installs, removes, starts, stops, configures and queries Windows services. Each public method
 * logs its arguments and then decides where to send the request by reading UseEvdanorElevator at
 * call time. When the flag is true, the request goes to the elevator helper as a
 * WindowsServiceModifyMode plus arguments. Otherwise it goes to sc.exe through the process
 * utility, or to the ServiceController helper. The four collaborators are created once in the
 * constructor and shared by all calls. The sc commands that change state go through
 * TryRunScCommand, and service names, paths, display names and descriptions are wrapped by
 * QuoteScArgument.
 */
using Evdanor.Helper.Converters;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models.Enums;
using Evdanor.Helper.Wrapper;
using Evdanor.Helper.Windows.Interfaces;
using Evdanor.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models.Enums.Helper;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Windows.Helpers;

/// <summary>
/// Each operation goes through the elevation helper while UseEvdanorElevator is true. Otherwise it
/// runs sc.exe or uses the ServiceController helper. Detection, TrySetStartType and
/// TryUninstallWindowsService always use sc.exe, whatever the flag says.
/// </summary>
public class WindowsServiceHelper : IWindowsServiceHelper
{
    // Properties
    private readonly ILogger _log;

    /// <summary>
    /// Defaults to true, so a new instance routes its calls through the elevator helper until this
    /// is set to false.
    /// </summary>
    public bool UseEvdanorElevator { get; set; } = true;

    private IDirectoryWrapper _directoryWrapper;
    private IProcessUtil2 _processUtil2;

    private IEvdanorElevatorHelper _evdanorElevatorHelper;
    private IServiceControllerHelper _serviceControllerHelper;



    public WindowsServiceHelper(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");

        InitDependencies();
    }

    /// <summary>
    /// Each dependency is created only while its field is still null. The constructor is the only
    /// caller shown, so each instance gets its own set.
    /// </summary>
    private void InitDependencies()
    {
        if (_directoryWrapper == null)
        {
            _directoryWrapper = new DirectoryWrapper();
        }
        if (_processUtil2 == null)
        {
            _processUtil2 = new ProcessUtil2(_log);
        }
        if (_evdanorElevatorHelper == null)
        {
            _evdanorElevatorHelper = new EvdanorElevatorHelper(_log);
        }
        if (_serviceControllerHelper == null)
        {
            _serviceControllerHelper = new ServiceControllerHelper(_log);
        }
    }

    #region Start/Stop-Service

    public bool StartService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null)
    {
        _log.Info($"{nameof(StartService)}( " +
                  $"serviceName: '{serviceName}', " +
                  $"waitForStart: '{waitForStatus}', " +
                  $"timeout: '{timeout}' " +
                  $")");

        // On the elevator path, waitForStatus and timeout are reduced to a whole-second timeout;
        // see ElevatorStartService.
        if (UseEvdanorElevator == true)
        {
            return ElevatorStartService(serviceName, waitForStatus, timeout);
        }

        // Without the elevator, the ServiceController helper receives waitForStatus and timeout
        // unchanged.
        return _serviceControllerHelper.TryStartService(serviceName, waitForStatus, timeout);
    }

    public async Task<bool> StartServiceAsync(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null)
    {
        _log.Verbose($"{nameof(StartServiceAsync)}( serviceName: '{serviceName}' )");
        // Runs the synchronous StartService on a thread-pool thread, so an awaiting caller isn't
        // blocked while the helper waits for the status. The flag is read when the task runs, not
        // when this method is called.
        return await Task.Run(() => StartService(serviceName, waitForStatus, timeout));
    }

    public bool StopService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null)
    {
        _log.Info($"{nameof(StopService)}( " +
                  $"serviceName: '{serviceName}', " +
                  $"waitForStart: '{waitForStatus}', " +
                  $"timeout: '{timeout}' " +
                  $")");

        if (UseEvdanorElevator == true)
        {
            return ElevatorStopService(serviceName, waitForStatus, timeout);
        }

        // Mirrors StartService: the ServiceController helper gets the caller's wait flag and
        // timeout unchanged.
        return _serviceControllerHelper.TryStopService(serviceName, waitForStatus, timeout);

    }

    public async Task<bool> StopServiceAsync(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null)
    {
        _log.Verbose($"{nameof(StopServiceAsync)}( serviceName: '{serviceName}' )");
        // Same pattern as StartServiceAsync: the blocking stop, including any status wait, runs on
        // the thread pool.
        return await Task.Run(() => StopService(serviceName, waitForStatus, timeout));
    }

    public List<string> GetServiceNames()
    {
        _log.Verbose($"{nameof(GetServiceNames)}()");

        // Lists services on the local machine by their key names (ServiceName), not their display
        // names.
        var result = ServiceController.GetServices()
            .Select(s => s.ServiceName)
            .ToList();

        return result;
    }

    #endregion

    #region Install/Uninstall-Service

    public bool DetectWindowsService(string serviceName)
    {
        // True only when the text printed by sc query contains the name; see
        // TryDetectWindowsServiceSc.
        return TryDetectWindowsServiceSc(serviceName);
    }

    public bool InstallWindowsService(string serviceName, string binPath, string displayName, string description = null,
                                      ScStartType scStartType = ScStartType.Demand)
    {
        _log.Info($"{nameof(InstallWindowsService)}( " +
                  $"serviceName: '{serviceName}', " +
                  $"binPath: '{binPath}', " +
                  $"displayName: '{displayName}', " +
                  $"description: '{description}', " +
                  $"scStartType: '{scStartType}' " +
                  $")");

        if (UseEvdanorElevator == true)
        {
            return ElevatorInstallWindowsService(serviceName, binPath, displayName, scStartType, description);
        }

        // The sc route creates the service without a description; TrySetDescription sets one as a
        // separate step.
        return TryInstallWindowsServiceSc(serviceName, binPath, displayName, scStartType);

    }

    public bool TrySetDescription(string serviceName, string description)
    {
        _log.Info($"TryInstallWindowsService( " +
                  $"serviceName: '{serviceName}', " +
                  $"description: '{description}' " +
                  $")");

        if (UseEvdanorElevator == true)
        {
            return false;
        }

        return TrySetDescriptionSc(serviceName, description);
    }

    public bool TrySetStartType(string serviceName, ScStartType scStartType)
    {
        _log.Info($"{nameof(TrySetStartType)}( " +
                  $"serviceName: '{serviceName}', " +
                  $"scStartType: '{scStartType}' " +
                  $")");

        // Builds the same sc config command as TrySetStartTypeSc. The text from
        // CommonHelper.GetDescription for the start type is placed unquoted after "start=".
        string PS_SET_START_TYPE_COMMAND = $"config {QuoteScArgument(serviceName)} start= {CommonHelper.GetDescription(scStartType)}";

        return TryRunScCommand(PS_SET_START_TYPE_COMMAND);
    }

    public bool UninstallWindowsService(string serviceName)
    {
        _log.Info($"{nameof(UninstallWindowsService)}( serviceName: '{serviceName}' )");

        if (UseEvdanorElevator == true)
        {
            return ElevatorUninstallWindowsService(serviceName);
        }

        return TryUninstallWindowsServiceSc(serviceName);
    }

    public bool TryUninstallWindowsService(string serviceName)
    {
        return TryUninstallWindowsServiceSc(serviceName);
    }

    #endregion


    public WindowsServiceState GetWindowsServiceState(string serviceName)
    {
        _log.Info($"{nameof(GetWindowsServiceState)}( serviceName: '{serviceName}' )");

        try
        {
            // A ServiceController with no machine name refers to the local machine. Reading Status
            // for a name that isn't installed throws, and the catch below handles it.
            using var sc = new ServiceController();
            sc.ServiceName = serviceName;

            _log.Verbose($"state: '{sc.Status}'");

            // Maps ServiceControllerStatus onto WindowsServiceState, passing Stopped as the
            // default argument.
            var result = EnumConverter.TryConvertEnum<ServiceControllerStatus, WindowsServiceState>(sc.Status, WindowsServiceState.Stopped);

            sc.Close();

            return result;
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            // Any failure, including an unknown service name, reads as Stopped. Callers therefore
            // can't tell a stopped service from a missing one.
            return WindowsServiceState.Stopped;
        }

    }

    public ScStartType? TryGetServiceStartType(string serviceName)
    {
        _log.Info($"{nameof(TryGetServiceStartType)}( serviceName: '{serviceName}' )");

        // Always asks the ServiceController helper; reads don't consult the elevator flag.
        return _serviceControllerHelper.TryGetServiceStartType(serviceName);
    }

    public bool TrySetServiceStartType(string serviceName, ScStartType scStartType)
    {
        _log.Info($"{nameof(TrySetServiceStartType)}( " +
                  $"serviceName: '{serviceName}', " +
                  $"scStartType: '{scStartType}' " +
                  $")");

        if (UseEvdanorElevator == true)
        {
            return ElevatorSetWindowsServiceStartType(serviceName, scStartType);
        }

        return TrySetStartTypeSc(serviceName, scStartType);
    }


    #region UseEvdanorElevator

    private bool ElevatorStartService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null)
    {
        _log.Warn("using evdanor.Elevator ...");

        // Whole-second timeout for the elevator. It is 0 when not waiting. When waiting, it is 60
        // if no timeout was given, otherwise TotalSeconds truncated: 90.7 s becomes 90 and 0.5 s
        // becomes 0.
        var paramTimeout = 0;
        if (waitForStatus == true)
        {
            paramTimeout = timeout != null ? (int)timeout.Value.TotalSeconds : 60;
        }

        // The three nulls fill the binPath, display name and description positions, which a start
        // doesn't use. Demand fills the start-type position.
        var result = _evdanorElevatorHelper.ModifyWindowsServiceWithElevator(WindowsServiceModifyMode.Start,
                                                                                serviceName,
                                                                                out var returnCode,
                                                                                out var output,
                                                                                null,
                                                                                null,
                                                                                null,
                                                                                ScStartType.Demand,
                                                                                waitForStatus,
                                                                                paramTimeout);

        // The elevator's return code and output are only logged; the caller sees only the boolean
        // result.
        _log.Debug($"returnCode: '{returnCode}'");
        _log.Debug($"output: '{output}'");

        return result;
    }

    private bool ElevatorStopService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null)
    {
        _log.Warn("using evdanor.Elevator ...");

        var paramTimeout = 0;
        if (waitForStatus == true)
        {
            // Same timeout derivation as in ElevatorStartService: 0 without waiting, 60 by
            // default, otherwise the truncated seconds.
            paramTimeout = timeout != null ? (int)timeout.Value.TotalSeconds : 60;
        }

        var result = _evdanorElevatorHelper.ModifyWindowsServiceWithElevator(WindowsServiceModifyMode.Stop,
                                                                                serviceName,
                                                                                out var returnCode,
                                                                                out var output,
                                                                                null,
                                                                                null,
                                                                                null,
                                                                                ScStartType.Demand,
                                                                                waitForStatus,
                                                                                paramTimeout);

        _log.Debug($"returnCode: '{returnCode}'");
        _log.Debug($"output: '{output}'");

        return result;
    }

    private bool ElevatorInstallWindowsService(string serviceName, string binPath, string displayName, ScStartType scStartType, string description = null)
    {
        // The wait flag and timeout are left out of this call, so the helper's own parameter
        // defaults apply.
        var result = _evdanorElevatorHelper.ModifyWindowsServiceWithElevator(WindowsServiceModifyMode.Add,
                                                                                serviceName,
                                                                                out var returnCode,
                                                                                out var output,
                                                                                binPath, 
                                                                                displayName, 
                                                                                description, 
                                                                                scStartType);

        _log.Debug($"returnCode: '{returnCode}'");
        _log.Debug($"output: '{output}'");

        return result;
    }

    private bool ElevatorUninstallWindowsService(string serviceName)
    {
        // Only the mode and the name are passed; all remaining parameters take their defaults.
        var result = _evdanorElevatorHelper.ModifyWindowsServiceWithElevator(WindowsServiceModifyMode.Delete,
                                                                                serviceName,
                                                                                out var returnCode,
                                                                                out var output);

        _log.Debug($"returnCode: '{returnCode}'");
        _log.Debug($"output: '{output}'");

        return result;
    }

    private bool ElevatorSetWindowsServiceStartType(string serviceName, ScStartType scStartType)
    {
        // startType is passed by name so that the binPath, display name and description positions
        // keep their defaults.
        var result = _evdanorElevatorHelper.ModifyWindowsServiceWithElevator(WindowsServiceModifyMode.SetStartType,
                                                                                serviceName,
                                                                                out var returnCode,
                                                                                out var output,
                                                                                startType: scStartType);

        _log.Debug($"returnCode: '{returnCode}'");
        _log.Debug($"output: '{output}'");

        return result;
    }

    #endregion


    #region sc

    private bool TryDetectWindowsServiceSc(string serviceName)
    {
        _log.Info($"{nameof(DetectWindowsService)}( serviceName: '{serviceName}' )");

        try
        {
            // Runs "sc query" with the quoted name and captures the output. The exit code is only
            // logged.
            var exitCode = _processUtil2.RunProcess("sc", $"query {QuoteScArgument(serviceName)}", true, out var output, false);

            _log.Debug($"result 'sc query {serviceName}': {exitCode}");
            _log.Debug($"output: '{output}'");

            // Detection depends on the output text containing the name as given, using an ordinal,
            // case-sensitive match, not on the exit code. If output is null, Contains throws, and
            // the catch returns false.
            var result = output.Contains(serviceName);

            return result;
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }
    }

    private bool TryInstallWindowsServiceSc(string serviceName, string binPath, string displayName,
                                      ScStartType scStartType = ScStartType.Demand)
    {
        _log.Info($"{nameof(TryInstallWindowsServiceSc)}( " +
                  $"serviceName: '{serviceName}', " +
                  $"binPath: '{binPath}' " +
                  $")");

        // Wraps binPath in quotes unless it already starts with one, so a path with spaces stays a
        // single token in the service's image path. For example, C:\Program Files\App\svc.exe
        // becomes "C:\Program Files\App\svc.exe", and QuoteScArgument then escapes those quotes
        // and wraps the whole value again.
        string imagePath = binPath != null && !binPath.StartsWith("\"") ? "\"" + binPath + "\"" : binPath;
        // sc requires a space after each "name=" option, so the spaces following binPath=,
        // DisplayName= and start= must stay.
        string arguments = $"create {QuoteScArgument(serviceName)} binPath= {QuoteScArgument(imagePath)} DisplayName= {QuoteScArgument(displayName)} start= {CommonHelper.GetDescription(scStartType)}";

        var result = TryRunScCommand(arguments);

        return result;
    }

    private bool TrySetDescriptionSc(string serviceName, string description)
    {
        _log.Info($"{nameof(TrySetDescriptionSc)}( " +
                  $"serviceName: '{serviceName}', " +
                  $"description: '{description}' " +
                  $")");

        // Both the name and the description are quoted and escaped, so a description with spaces
        // or quotes reaches sc as one argument.
        string arguments = $"description {QuoteScArgument(serviceName)} {QuoteScArgument(description)}";

        var result = TryRunScCommand(arguments);

        return result;
    }

    private bool TrySetStartTypeSc(string serviceName, ScStartType scStartType)
    {
        _log.Info($"{nameof(TrySetStartTypeSc)}( " +
                  $"serviceName: '{serviceName}', " +
                  $"scStartType: '{scStartType}' " +
                  $")");

        string arguments = $"config {QuoteScArgument(serviceName)} start= {CommonHelper.GetDescription(scStartType)}";

        var result = TryRunScCommand(arguments);

        return result;
    }

    private bool TryUninstallWindowsServiceSc(string serviceName)
    {
        _log.Info($"{nameof(TryUninstallWindowsServiceSc)}( serviceName: '{serviceName}' )");

        // sc delete with the quoted name; success is judged only by the exit code.
        var result = TryRunScCommand($"delete {QuoteScArgument(serviceName)}");

        return result;
    }

    private bool TryRunScCommand(string commandArguments)
    {
        try
        {

            var exitCode = _processUtil2.RunProcess("sc", commandArguments, true, out var output, false);

            _log.Debug($"result 'sc {commandArguments}': {exitCode}");
            _log.Debug($"output: '{output}'");

            // Success means exit code 0 and nothing else; sc's output is logged but not parsed. An
            // exception while starting or running the process also yields false.
            return exitCode == 0;
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }
    }

    private static string QuoteScArgument(string value)
    {
        // Escapes each embedded double quote with a backslash and wraps the value in double
        // quotes. For example, my"svc becomes "my\"svc", and a null value becomes "".
        return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
    }


    #endregion

}
