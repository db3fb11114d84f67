/*
 * Logs off, shuts down or restarts the machine by running the shutdown command through a hidden
 * cmd window. Restart and Shutdown pass /f to force applications closed, and /t with the delay in
 * seconds. LogOff passes only /l. The process is started and not waited on; start failures are
 * logged and swallowed, so callers get no result either way.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Enums;

namespace Evdanor.Helper.Helpers;

public class WindowsHelper : IWindowsHelper
{
    private readonly ILogger _log;

    [DllImport("Shell32.dll", EntryPoint = "SHEmptyRecycleBin", CharSet = CharSet.Unicode)]
    public static extern uint SHEmptyRecycleBin(IntPtr hwnd, string pszRootPath, RecycleFlags dwFlags);

    public WindowsHelper(ILogger logger)
    {
        _log = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public void Restart(int timeout = 5)
    {
        _log.Info("Restart()");

        StartShutdownProcess($"/f /r /t {timeout}");
    }

    public void LogOff()
    {
        StartShutdownProcess($"/l");
    }

    public void Shutdown(int timeout = 5)
    {
        StartShutdownProcess($"/f /s /t {timeout}");
    }

    private void StartShutdownProcess(string param)
    {
        try
        {
            var processStartInfo = new ProcessStartInfo()
            {
                FileName = "cmd",
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = $"/C shutdown {param}"
            };

            _log.Debug($"starting 'cmd  {processStartInfo.Arguments}' ...");

            Process.Start(processStartInfo);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }
}
