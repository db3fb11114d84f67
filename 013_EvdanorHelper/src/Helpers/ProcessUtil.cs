/*
 * Starts external programs and inspects running processes through static methods that share one
 * optional logger and one output event. The exit-code `RunProcess` overload sends its start info
 * through `_processStart`, which polls the child once a second until it exits and retries once
 * with shell execution after a `Win32Exception`. The overload with output builds a hidden,
 * redirected process in `CreateProcess` and has `StartProcess` read it line by line, raising
 * `ProcessOutput` for each line. The lookup helpers enumerate every process and match names by
 * substring.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using Evdanor.Models.Models.Process;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers
{
    public static class ProcessUtil
    {
        private static ILogger _log;

        /// <summary>
        /// The logger is static, so one setting applies to every caller; every logging call uses
        /// `?.`, so leaving it null only turns logging off.
        /// </summary>
        public static ILogger Logger { get => _log; set => _log = value; }

        public static event EventHandler<ProcessOutputEventArgs> ProcessOutput;

        private static void OnProcessOutput(ProcessOutputEventArgs e)
        {
            // The class is static and has no instance, so the type object is passed as the event
            // sender.
            ProcessOutput?.Invoke(typeof(ProcessUtil), e);
        }

        #region RunProcess
        /// <summary>
        /// Returns the child's exit code, or -1 when no new process was started; start failures are
        /// logged and rethrown to the caller.
        /// </summary>
        public static int RunProcess(string program, string arguments, bool runAsAdmin, bool showWindowMinimized = false)
        {
            _log?.Info("RunProcess()");

            _log?.Debug($"program: {program}");
            _log?.Debug($"arguments: {arguments}");
            _log?.Debug($"runAsAdmin: {runAsAdmin}");

            int exitCode;

            ProcessStartInfo processStartInfo = new(program, arguments);
            if (showWindowMinimized)
            {
                processStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
            }

            if (runAsAdmin)
            {
                // Verb is only honoured by the shell when UseShellExecute is true, so shell execution
                // is used so that "runas" takes effect.
                processStartInfo.Verb = "runas";
                processStartInfo.UseShellExecute = true;
                _log?.Debug("running process as Admin");
            }

            try
            {
                // The first attempt uses shell execution only when `runAsAdmin` set it; otherwise
                // the process is started directly.
                exitCode = _processStart(processStartInfo);
            }
            catch (Win32Exception ex)
            {
                _log?.Exception(ex);
                _log?.Warn("try again with UseShellExecute = true");
                try
                {
                    // The retry switches to shell execution. When `runAsAdmin` is true that flag
                    // was already set, so the second attempt repeats the same settings.
                    processStartInfo.UseShellExecute = true;
                    exitCode = _processStart(processStartInfo);
                }
                catch (Exception ex2)
                {
                    _log?.Exception(ex2);
                    // `throw;` rethrows the retry's exception, so the caller sees the second
                    // failure and not the first `Win32Exception`.
                    throw;
                }
            }
            catch (Exception ex)
            {
                _log?.Exception(ex);
                throw;
            }

            return exitCode;
        }
        /// <summary>
        /// Blocks the caller until the started process exits, logging its responsiveness while it
        /// runs.
        /// </summary>
        private static int _processStart(ProcessStartInfo processStartInfo)
        {
            _log?.Info("_processStart()");

            int exitCode = -1;

            using (Process process = Process.Start(processStartInfo))
            {
                // `Process.Start` gives null when no new process is started, and the method then
                // returns the initial -1 instead of an exit code.
                if (process == null)
                {
                    _log?.Error("Could not start process");
                    return exitCode;
                }

                // `WaitForExit(1000)` returns false while the child still runs, so each pass waits
                // up to one second; a child that runs 3.5 seconds gives passes at about 0, 1, 2
                // and 3 seconds, and the fourth wait ends at exit.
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
                            _log?.Debug("Status = Running");
                        }
                        else
                        {
                            _log?.Warn("Status = Not Responding");
                        }
                    }
                }
                while (!process.WaitForExit(refreshInterval));

                // process finished at this point
                _log?.Debug("Process finished - closing process ...");

                // The exit code has to be read before `Close`, because `Close` releases the
                // process resources and `ExitCode` is unavailable afterwards.
                exitCode = process.ExitCode;

                process.Close();
            }

            _log?.Debug($"exitCode: {exitCode}");
            return exitCode;
        }

        /// <summary>
        /// Executes a given program.
        /// </summary>
        /// <param name="program">Program.</param>
        /// <param name="arguments">Param arguments for the program.</param>
        ///<returns>ExitCode</returns>
        public static int RunProcess(string program, string arguments, bool runAsAdmin, out string output)
        {
            _log?.Info($"RunProcess( program: '{program}', arguments: '{arguments}' runAsAdmin: {runAsAdmin} )");


            // The output is gathered while the child runs, and the method does not return until
            // the child has exited.
            return StartProcess(CreateProcess(program, arguments, runAsAdmin), out output);
        }

        private static Process CreateProcess(string program, string arguments, bool runAsAdmin)
        {
            // Redirecting standard output requires `UseShellExecute` to be false, and
            // `CreateNoWindow` keeps a console child hidden.
            ProcessStartInfo startInfo = new()
            {
                FileName = program,
                Arguments = arguments,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };

            if (runAsAdmin)
            {
                startInfo.Verb = "runas";
                startInfo.UseShellExecute = false;
            }

            return new Process
            {
                StartInfo = startInfo
            };
        }

        /// <summary>
        /// Produces the child's exit code and its whole standard output as one string, one
        /// terminated line per output line.
        /// </summary>
        private static int StartProcess(Process process, out string processOutput)
        {
            StringBuilder sb = new();
            
            process.Start();
            // The output is drained before `WaitForExit`, so a child that fills the pipe buffer
            // cannot block while the caller waits for it to exit.
            while (!process.StandardOutput.EndOfStream)
            {
                string line = process.StandardOutput.ReadLine();
                // Each line is appended followed by a line terminator.
                sb.AppendLine(line);

                // Handlers run synchronously on the calling thread for each line, so a slow
                // handler slows the reading of the child's output.
                OnProcessOutput(new ProcessOutputEventArgs
                {
                    OutputLine = line
                });
            }

            process.WaitForExit();

            int exitCode = process.ExitCode;
            processOutput = sb.ToString();

            return exitCode;
        }
        #endregion

        public static bool StartIfNotRunning(string processName, string fullFileName)
        {
            _log?.Info($"StartIfNotRunning(name: {processName}, fullFileName: {fullFileName})");

            // Uses substring matching, so any process whose name contains `processName` counts as
            // open.
            bool _isProcessOpen = IsProcessOpen(processName);
            if (!_isProcessOpen)
            {
                if (!File.Exists(fullFileName))
                {
                    throw new FileNotFoundException(fullFileName + " does not exist");
                }

                _log?.Debug("starting process ...");
                // The started process is neither kept nor awaited.
                Process.Start(fullFileName);                    // fileName must be external executable
            }

            // Returns the state before the call, so true means nothing was started and false means
            // a start was attempted.
            return _isProcessOpen;
        }

        public static void Close(string name)
        {
            Process pcs = GetProcess(name);

            // `Close` releases only this `Process` object's resources; the matched process keeps
            // running.
            pcs?.Close();
        }

        public static void Kill(string name)
        {
            Process pcs = GetProcess(name);

            // Terminates the first process, in enumeration order, whose name contains `name`,
            // which is not necessarily the only match.
            pcs?.Kill();
        }

        public static void CurrentProcessInfo()
        {
            _log?.Info("CurrentProcessInfo()");

            string currentProcess = Process.GetCurrentProcess().ToString();
            string currentProcessName = Process.GetCurrentProcess().ProcessName;

            _log?.Debug("currentProcess " + currentProcess);
            _log?.Debug("currentProcessName " + currentProcessName);
        }
        /// <summary>
        /// logs info about process state
        /// </summary>
        /// <param name="name">name of process (without .exe)</param>
        public static void ProcessInfo(string name)
        {
            _log?.Info("ProcessInfo(name: " + name + ")");

            // The two counts can differ, because `IsProcessOpen` matches substrings while
            // `GetProcessesByName` needs the exact name: for "note" while notepad runs, this logs
            // running True and countProcesses 0.
            bool isRunning = IsProcessOpen(name);
            _log?.Debug("running " + isRunning.ToString());

            int countProcesses = Process.GetProcessesByName(name).Length;
            _log?.Debug("countProcesses " + countProcesses.ToString());
        }
        /// <summary>
        /// Returns the first Process instance whose name contains the given name  
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Process GetProcess(string name)
        {
            _log?.Info("GetProcess(name: " + name + ")");

            Process[] processes = Process.GetProcesses();

            foreach (Process process in processes)
            {
                // `string.Contains` is an ordinal, case-sensitive match, so "Note" does not match
                // "notepad".
                if (process.ProcessName.Contains(name))
                {
                    return process;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns true if there is any Process instance whose name contains the given name  
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsProcessOpen(string name)
        {
            _log?.Info("IsProcessOpen(name: " + name + ")");

            Process[] processes = Process.GetProcesses();

            foreach (Process process in processes)
            {
                if (process.ProcessName.Contains(name))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Returns the name of all the processes (without .exe)
        /// !! WARNING: Time consuming !! 
        /// </summary>
        /// <returns>list of processes names</returns>
        public static List<string> GetProcessList()
        {
            _log?.Info("GetProcessList()");

            List<string> processList = new();

            Process[] processes = Process.GetProcesses();              // time consuming!!

            foreach (Process process in processes)
            {
                // Each running instance adds its own entry, so a program open twice appears twice.
                processList.Add(process.ProcessName);
            }

            return processList;
        }
    }
}
