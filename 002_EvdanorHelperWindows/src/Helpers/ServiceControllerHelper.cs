/*
 * Wraps System.ServiceProcess.ServiceController to start or stop a Windows service by name and to
 * read its start mode, turning any exception into a logged false or null result instead of
 * throwing. Each method creates its own controller, reads the current status or start mode, acts
 * only when that value allows it, and closes the controller before returning. The only shared
 * state is the injected logger, used for tracing, for warnings on skipped actions and for
 * exception logging.
 */
using System;
using System.ServiceProcess;
using Evdanor.Helper.Models.Enums;
using Evdanor.Helper.Windows.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.Helper.Windows.Helpers;

/// <summary>
/// <inheritdoc cref="IServiceControllerHelper" />
/// </summary>
public class ServiceControllerHelper : IServiceControllerHelper
{
    private readonly ILogger _log;

    /// <summary>
    /// Initializes a new instance of the <see cref="ServiceControllerHelper"/> class.
    /// </summary>
    public ServiceControllerHelper(ILogger logger)
    {
        // A null logger is rejected here, so every later method can log without checking it.
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    /// <summary>
    /// <inheritdoc cref="IServiceControllerHelper.TryStartService" />
    /// </summary>
    public bool TryStartService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null)
    {
        _log.Verbose($"TryStartService( serviceName: '{serviceName}' )");

        try
        {
            using var sc = new ServiceController();
            sc.ServiceName = serviceName;

            // Only Stopped or StopPending leads to Start; any other status, such as Running or
            // StartPending, logs a warning and still returns true, so true means no exception
            // occurred rather than that the service was started.
            if (sc.Status is ServiceControllerStatus.Stopped or ServiceControllerStatus.StopPending)
            {
                _log.Verbose(
                    $"starting service '{serviceName}' (status: '{sc.Status}') ...",
                    verbosity: VerbosityLevel.DEBUG);

                sc.Start();

                if (waitForStatus)
                {
                    _log.Verbose(
                        $"waiting for service '{serviceName}' status Running ...",
                        verbosity: VerbosityLevel.DEBUG);

                    // With a timeout, WaitForStatus throws a
                    // System.ServiceProcess.TimeoutException once the time passes, and the catch
                    // turns that into false; without one, it blocks until the service reports
                    // Running.
                    if (timeout.HasValue)
                        sc.WaitForStatus(ServiceControllerStatus.Running, timeout.Value);
                    else
                        sc.WaitForStatus(ServiceControllerStatus.Running);
                }
            }
            else
            {
                _log.Warn($"service '{serviceName}' is not stopped (status: '{sc.Status}')");
            }

            sc.Close();
            return true;
        }
        catch (Exception ex)
        {
            // An unknown service name surfaces here as well, because reading Status or calling
            // Start on it throws.
            _log.Exception(ex);
            return false;
        }
    }

    /// <summary>
    /// <inheritdoc cref="IServiceControllerHelper.TryStopService" />
    /// </summary>
    public bool TryStopService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null)
    {
        _log.Verbose($"TryStopService( serviceName: '{serviceName}' )");

        try
        {
            using var sc = new ServiceController();
            sc.ServiceName = serviceName;

            // This mirrors the start check: only StartPending or Running leads to Stop, while any
            // other status logs a warning and returns true.
            if (sc.Status is ServiceControllerStatus.StartPending or ServiceControllerStatus.Running)
            {
                _log.Verbose(
                    $"stopping service '{serviceName}' (status: '{sc.Status}') ...",
                    verbosity: VerbosityLevel.DEBUG);

                sc.Stop();

                if (waitForStatus)
                {
                    _log.Verbose(
                        $"waiting for service '{serviceName}' status Stopped ...",
                        verbosity: VerbosityLevel.DEBUG);

                    // A timed wait that expires throws and ends in false, even though Stop was
                    // already issued.
                    if (timeout.HasValue)
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout.Value);
                    else
                        sc.WaitForStatus(ServiceControllerStatus.Stopped);
                }
            }
            else
            {
                _log.Warn($"service '{serviceName}' is not running (status: '{sc.Status}')");
            }

            sc.Close();
            return true;
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return false;
        }
    }

    /// <summary>
    /// <inheritdoc cref="IServiceControllerHelper.TryGetServiceStartType" />
    /// </summary>
    public ScStartType? TryGetServiceStartType(string serviceName)
    {
        _log.Verbose($"TryGetServiceStartType( serviceName: '{serviceName}' )");

        // The value stays null if StartType matches none of the five cases below, so a null result
        // can mean either a failure or an unmapped mode.
        var startType = (ScStartType?)null;
        try
        {
            using var sc = new ServiceController();
            sc.ServiceName = serviceName;
            switch (sc.StartType)
            {
                case ServiceStartMode.Automatic:
                    startType = ScStartType.Auto;
                    break;

                case ServiceStartMode.Boot:
                    startType = ScStartType.Boot;
                    break;

                case ServiceStartMode.Disabled:
                    startType = ScStartType.Disabled;
                    break;

                case ServiceStartMode.Manual:
                    // Manual is reported as Demand, while the other cases map to the member of the
                    // same name.
                    startType = ScStartType.Demand;
                    break;

                case ServiceStartMode.System:
                    startType = ScStartType.System;
                    break;
            }
            sc.Close();
            return startType;
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            // Failures give the same null as an unmapped start mode, so only the log tells the two
            // apart.
            return null;
        }
    }
}
