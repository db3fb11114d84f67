/*
 * Sets the system clock by running a PowerShell Set-Date command through the injected elevator
 * helper, and reports the outcome as a boolean instead of throwing.
 */
using System;
using System.Text;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers;

public class DateTimeSetter : IDateTimeSetter
{
    public DateTimeSetter(ILogger logger, IEvdanorElevatorHelper evdanorElevatorHelper)
    {
        _log = logger ?? throw new System.Exception("ILogger not initialized!");
        _evdanorElevatorHelper = evdanorElevatorHelper ?? throw new System.Exception("IEvdanorElevatorHelper not initialized!");
    }
    #region IDateTimeSetter

    public bool TrySetDateTime(DateTime dateTime)
    {
        string filename = "C:\\Windows\\system32\\WindowsPowerShell\\v1.0\\powershell.exe";
        // The date is written as yyyy-MM-dd HH:mm:ss, so sub-second parts are dropped.
        string arguments = $"Set-Date -Date \"{dateTime:yyyy-MM-dd HH:mm:ss}\"";

        // -EncodedCommand expects Base64 of UTF-16LE text, which Encoding.Unicode produces.
        // Encoding the command means the inner double quotes need no escaping on the command line.
        string commandBase64 = Convert.ToBase64String(Encoding.Unicode.GetBytes(arguments));
        
        filename = "powershell.exe";
        arguments = "-NoProfile -ExecutionPolicy unrestricted -EncodedCommand " + commandBase64;

        // true only means RunWithElevator returned without throwing. Any exception is logged and
        // turned into false.
        try
        {
            _evdanorElevatorHelper.RunWithElevator(filename, arguments);
            return true;
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }
    }

    #endregion .. IDateTimeSetter 

    private readonly ILogger _log;
    private readonly IEvdanorElevatorHelper _evdanorElevatorHelper = null;
}
