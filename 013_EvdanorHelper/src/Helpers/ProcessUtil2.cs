/*
 * Starts external programs for an instance that must be given a logger, with several overloads
 * that differ in waiting, output capture and window handling. The output-capturing paths build
 * their start info in `CreateProcessStartInfo` (hidden, redirected, no shell) and wrap it in
 * `CreateProcess`. They then read standard output line by line in `StartProcess` or
 * `StartProcessAsync`, raising `ProcessOutput` per line. `RunProcessAsAdmin` switches the same
 * start info to shell execution and polls the child until it exits. The list-output and
 * fire-and-forget overloads build their own processes and raise no event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Models.Process;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers
{
    public class ProcessUtil2 : IProcessUtil2
    {
        public const string CMD_EXE = "C:\\Windows\\System32\\cmd.exe";

        private readonly ILogger _log;

        public event EventHandler<ProcessOutputEventArgs> ProcessOutput;

        private void OnProcessOutput(ProcessOutputEventArgs e)
        {
            ProcessOutput?.Invoke(typeof(ProcessUtil2), e);
        }

        public ProcessUtil2(ILogger logger)
        {
            // A null logger fails at construction, which is why every later call uses `_log`
            // without a null check.
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        public int RunProcess(string program, string arguments, bool runAsAdmin, out string output, bool showWindowMinimized = false)
        {
            _log.Info($"RunProcess( program: '{program}', arguments: '{arguments}', runAsAdmin: {runAsAdmin} )");


            ProcessStartInfo processStartInfo = CreateProcessStartInfo(program, arguments, runAsAdmin, showWindowMinimized);
            Process process = CreateProcess(processStartInfo);

            // Blocks until the child exits and returns its exit code together with its output
            // joined into one string.
            return StartProcess(process, out output);
        }

        public int RunProcessAsAdmin(string program, string arguments, bool showWindowMinimized = false)
        {
            _log.Info($"RunProcess( program: '{program}', arguments: '{arguments}' )");

            ProcessStartInfo startProcess = CreateProcessStartInfo(program, arguments, true, showWindowMinimized);
            startProcess.UseShellExecute = true;
            // Shell execution cannot be combined with redirected output, so redirection is
            // switched off here and the child's output is not captured.
            startProcess.RedirectStandardOutput = false;

            return StartProcess(startProcess);
        }

        public bool IsProcessRunning(string processName)
        {
            // The directory and extension are stripped before an exact name match:
            // "C:\\Tools\\app.exe" and "app.exe" both look for processes named "app".
            var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(processName));
            return processes.Length > 0;
        }

        public async Task<int> RunProcessAsync(string program, string arguments, bool runAsAdmin, bool showWindowMinimized = false)
        {
            _log.Info($"RunProcessAsync( program: '{program}', arguments: '{arguments}' runAsAdmin: {runAsAdmin} )");

            ProcessStartInfo processStartInfo = CreateProcessStartInfo(program, arguments, runAsAdmin, showWindowMinimized);
            Process process = CreateProcess(processStartInfo);

            // The exit code comes from a thread-pool task, so the caller's thread is not blocked
            // while the child runs.
            return await StartProcessAsync(process);
        }

        public int RunProcess(string program, string arguments, out List<string> output)
        {
            // Exceptions are logged and swallowed. A failed start then returns -1.
            int exitCode = 0;
            // Each output line is stored without its terminator, and no `ProcessOutput` event is
            // raised on this path.
            output = new List<string>();

            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = program;
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardOutput = true;

                    if (process.Start())
                    {
                        while (!process.StandardOutput.EndOfStream)
                        {
                            string line = process.StandardOutput.ReadLine();
                            output.Add(line);
                        }

                        process.WaitForExit();
                    }

                    // Read inside the `using` block because the exit code is unavailable once the
                    // process object is disposed.
                    exitCode = process.ExitCode;
                }
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                exitCode = -1;
            }

            return exitCode;
        }

        /// <summary>
        /// Does not wait for the program. Output is not redirected.
        /// </summary>
        public void RunProcess(string program, string arguments, bool useShell, bool createNoWindow)
        {
            try
            {
                // Disposing the object after `Start` releases only the handle; the started program
                // keeps running, and exceptions are logged but not rethrown.
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = program;
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.UseShellExecute = useShell;
                    process.StartInfo.RedirectStandardOutput = false;
                    process.StartInfo.CreateNoWindow = createNoWindow;

                    if (process.Start())
                    {
                        _log.Info($"Process '{program}' started");
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }
        }

        /// <summary>
        /// The defaults of no shell, redirected output and no window are what the line-reading
        /// methods need in order to read `StandardOutput`.
        /// </summary>
        private ProcessStartInfo CreateProcessStartInfo(string program, string arguments, bool runAsAdmin, bool showWindowMinimized)
        {
            ProcessStartInfo processStartInfo = new()
            {
                FileName = program,
                Arguments = arguments,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
            };

            if (showWindowMinimized)
            {
                processStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
            }

            if (runAsAdmin)
            {
                processStartInfo.Verb = "runas";
                processStartInfo.UseShellExecute = false;
            }

            return processStartInfo;
        }

        private Process CreateProcess(ProcessStartInfo processStartInfo)
        {
            return new Process
            {
                StartInfo = processStartInfo
            };
        }

        /// <summary>
        /// Lines are appended with no separator, so output lines "a" and "b" give "ab".
        /// </summary>
        private int StartProcess(Process process, out string processOutput)
        {
            StringBuilder sb = new();

            process.Start();

            // The output is read to its end before `WaitForExit`, so a full pipe buffer cannot
            // leave the child blocked while this method waits for it.
            while (!process.StandardOutput.EndOfStream)
            {
                string line = process.StandardOutput.ReadLine();
                sb.Append(line);

                ProcessOutputEventArgs processOutputEventArgs = new()
                {
                    OutputLine = line
                };
                OnProcessOutput(processOutputEventArgs);
            }

            process.WaitForExit();

            int exitCode = process.ExitCode;
            processOutput = sb.ToString();

            return exitCode;
        }

        private async Task<int> StartProcessAsync(Process process)
        {
            // The task is created cold and started explicitly on the default scheduler, so
            // `ProcessOutput` handlers run on a thread-pool thread and not on the caller's thread.
            Task<int> task = new(() =>
            {
                process.Start();
                while (!process.StandardOutput.EndOfStream)
                {
                    string line = process.StandardOutput.ReadLine();

                    ProcessOutputEventArgs processOutputEventArgs = new()
                    {
                        OutputLine = line
                    };
                    OnProcessOutput(processOutputEventArgs);
                }

                process.WaitForExit();

                return process.ExitCode;
            });
            task.Start();

            return await task;
        }

        /// <summary>
        /// Waits in one-second `WaitForExit` steps, logging responsiveness, and returns -1 when
        /// `Process.Start` gives null because no new process was started.
        /// </summary>
        private int StartProcess(ProcessStartInfo processStartInfo)
        {
            _log.Info("StartProcess()");

            int exitCode = -1;

            using (Process process = Process.Start(processStartInfo))
            {
                if (process == null)
                {
                    _log.Error("Could not start process");
                    return exitCode;
                }

                int refreshInterval = 1000;

                // checks if the process has ended
                do
                {
                    if (!process.HasExited)
                    {
                        // manually update the state of the process
                        process.Refresh();

                        // prints message if the process is running
                        if (process.Responding)
                        {
                            _log.Debug("Status = Running");
                        }
                        else
                        {
                            _log.Warn("Status = Not Responding");
                        }
                    }
                }
                while (!process.WaitForExit(refreshInterval));

                // process finished at this point
                _log.Debug("Process finished - closing process ...");

                // The exit code is taken before `Close`, because the process data is no longer
                // available after it.
                exitCode = process.ExitCode;

                process.Close();
            }

            _log.Debug($"exitCode: {exitCode}");
            return exitCode;
        }
    }
}
