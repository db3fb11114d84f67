/*
 * Runs wmic twice through IProcessUtil2: first to query installed products, then to uninstall. The
 * uninstall runs only when the query output contains the name. Output lines arrive through the
 * ProcessOutput event and go into a shared list that each step clears before its run. Each handler
 * is attached just before its process call and detached just after.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Models.Process;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evdanor.Helper.Helpers
{
    /// <summary>
    /// Finds and removes the installed product named "evdanor" through wmic.
    /// </summary>
    public class UninstallOldEvdanorMsi : IUninstallOldEvdanorMsi
    {
        private const string OLD_EVDANOR_SETUP_NAME = "evdanor";

        private readonly ILogger _log;
        private readonly IProcessUtil2 _processUtil2;

        private bool _isOldEvdanorInstalled;
        /// <summary>
        /// Filled by the output handlers during the current wmic run and read after it, so two runs
        /// on one instance must not overlap.
        /// </summary>
        private List<string> _processOutput = new List<string>();

        public UninstallOldEvdanorMsi(
            ILogger logger,
            IProcessUtil2 processUtil2
        )
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _processUtil2 = processUtil2 ?? throw new Exception("IProcessUtil2 not initialized!");
        }

        public bool Uninstall()
        {
            _log.Info("Uninstall()");
            // Runs UninstallAsync on the thread pool and blocks until its result is ready, for
            // callers that cannot await.
            return Task.Run(UninstallAsync).Result;
        }

        public async Task<bool> UninstallAsync()
        {
            _log.Info("UninstallAsync()");

            bool isOldEvdanorInstalled = await TryCheckIfOldEvdanorIsInstalled();
            _log.Result(isOldEvdanorInstalled, "is installed");

            if (isOldEvdanorInstalled)
            {
                bool result = await TryUninstallOldEvdanor();
                _log.Result(result, "Result of uninstall");
                return result;
            }
            else
            {
                _log.Warn("no instance of old evdanor version (2.0.1) found");
                // A failed query also ends here, because TryCheckIfOldEvdanorIsInstalled returns
                // false for it, so false comes only from an uninstall that was tried.
                return true;
            }
        }

        private async Task<bool> TryCheckIfOldEvdanorIsInstalled()
        {
            _log.Info("TryCheckIfOldEvdanorIsInstalled()");

            _isOldEvdanorInstalled = false;
            try
            {
                _processOutput = new List<string>();

                string command = "wmic";
                string commandArguments = "product where name=\"evdanor\" get IdentifyingNumber, Name, Version";

                _log.Debug($"command: '{command}' '{commandArguments}'");

                _processUtil2.ProcessOutput += ProcessUtil2OnCheckProcessOutput;
                int processResult = await _processUtil2.RunProcessAsync(command, commandArguments, true);
                _processUtil2.ProcessOutput -= ProcessUtil2OnCheckProcessOutput;

                _log.Result(processResult == 0, "process result");

                // A non-zero exit code counts as not installed.
                if (processResult != 0) return false;

                foreach (var processLine in _processOutput)
                {
                    // Contains is case-sensitive, so only lines with the lowercase name match; the
                    // header line of column names never does.
                    if (processLine.Contains(OLD_EVDANOR_SETUP_NAME))
                    {
                        _isOldEvdanorInstalled = true;
                    }
                }

                return _isOldEvdanorInstalled;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
        }

        private async Task<bool> TryUninstallOldEvdanor()
        {
            _log.Info("TryUninstallOldEvdanor()");

            try
            {
                _processOutput = new List<string>();

                string command = "wmic";
                string commandArguments = "product where name=\"evdanor\" call uninstall";

                _log.Debug($"command: '{command}' '{commandArguments}'");

                _processUtil2.ProcessOutput += ProcessUtil2OnUninstallProcessOutput;
                int processResult = await _processUtil2.RunProcessAsync(command, commandArguments, true);
                _processUtil2.ProcessOutput -= ProcessUtil2OnUninstallProcessOutput;

                _log.Result(processResult == 0, "process result");

                if (processResult != 0) return false;

                // Example: "ReturnValue = 0;" gives "0;" after the last " = " and "0" once the
                // semicolon is removed, so the result is true. If several lines match, the last
                // one wins; with no match the result stays null and the method returns false.
                string result = null;
                foreach (var processLine in _processOutput)
                {
                    if (processLine.Contains("ReturnValue = "))
                    {
                        result = processLine
                            .Substring(processLine.LastIndexOf(" = ", StringComparison.Ordinal) + 3)
                            .Replace(";", "");
                    }
                }

                return result == "0";
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Both handlers log the line under their own label and append it to _processOutput.
        /// </summary>
        private void ProcessUtil2OnCheckProcessOutput(object sender, ProcessOutputEventArgs e)
        {
            _log.Debug($"check process output: '{e.OutputLine}'");
            _processOutput.Add(e.OutputLine);
        }

        private void ProcessUtil2OnUninstallProcessOutput(object sender, ProcessOutputEventArgs e)
        {
            _log.Debug($"uninstall process output: '{e.OutputLine}'");
            _processOutput.Add(e.OutputLine);
        }
    }
}
