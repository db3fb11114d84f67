using Evdanor.Logging.Interfaces;
using Evdanor.Models.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Management.Automation;
using System.Security.Principal;
using Evdanor.Helper.Windows.Interfaces;
using Evdanor.Helper.Windows.Models;

namespace Evdanor.Helper.Windows.Helpers
{
    public class FirewallHelper : IFirewallHelper
    {

        /// <summary>
        /// The logger is static, so setting Logger on one instance changes it for every
        /// FirewallHelper.
        /// </summary>
        private static ILogger _log = null;
        public ILogger Logger { get => _log; set => _log = value; }

        /// <summary>
        /// Checks every rule first, then creates all missing ones in a single batch. It always
        /// returns true, even if creation failed or was declined, because runProcess and
        /// runPowerShell only log their errors.
        /// </summary>
        public bool CreateRulesIfNotExists(List<FirewallRule> firewallRules)
        {
            _log?.Info("[Evdanor.Helper][FirewallHelper] CreateRulesIfNotExists()");
            // big idea: try and collect all non existing rules ... 
            // then run only one process to create all necessary rules

            List<string> job_CreateRulesCommands = new List<string>();
            foreach (var firewallRule in firewallRules)
            {
                if(!CheckRuleExists(firewallRule))
                {
                    _log?.Debug("[Evdanor.Helper][FirewallHelper] Rule does not exist: " + firewallRule.Description);
                    job_CreateRulesCommands.Add(GetCommandCreateRule(firewallRule));
                }
            }

            if(job_CreateRulesCommands.Count > 0)
            {
                CreateRules(job_CreateRulesCommands);
            }

            return true;
        }


        /// <summary>
        /// Checks and creates a single rule. Like the batch version, it always returns true.
        /// </summary>
        public bool CreateRuleIfNotExists(FirewallRule rule)
        {
            _log?.Info("[Evdanor.Helper][FirewallHelper] CreateRuleIfNotExists()");
            if(!CheckRuleExists(rule))
            {
                _log?.Debug("[Evdanor.Helper][FirewallHelper] Rule does not exist: " + rule.Description);
                CreateRule(rule);
            }
            return true;
        }

        /// <summary>
        /// Method CheckRuleExists - checks FW Rule via COM object
        /// </summary>
        /// <param name="firewallRule"></param>
        public bool CheckRuleExists(FirewallRule firewallRule)
        {
            // Creates a new firewall policy COM object on every call. Each check walks the full
            // rule list of the machine.
            dynamic com_FirewallPolicy = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
            foreach (dynamic rule in com_FirewallPolicy.Rules as System.Collections.IEnumerable)
            {
                // A rule counts as existing only when its name, description and program path all
                // match exactly. Rule names are compared against DisplayName. A rule that differs
                // in any of these fields is seen as missing, so a new duplicate would be created.
                if(rule.Name == firewallRule.DisplayName && rule.Description == firewallRule.Description && rule.ApplicationName == firewallRule.Program)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Method CheckRuleExists - checks FW Rule via PowerShell
        /// </summary>
        /// <param name="rule"></param>
        public bool CheckRuleExistsPowerShell(FirewallRule rule)
        {
            bool ruleExists = false;

            // Matches only on the description, unlike the COM check. Any rule sharing the
            // description counts as existing.
            String cmd = "Get-NetFirewallRule -Description '" + EscapeSingleQuotes(rule.Description) + "'";

            Collection<PSObject> firewallRules = runPowerShell(cmd);
            // runPowerShell returns null when the script throws. A null result here raises a
            // NullReferenceException instead of reporting that the rule is missing.
            if (firewallRules.Count > 0)
            {
                ruleExists = true;
            }

            return ruleExists;
        }

        /// <summary>
        /// Method GetCommandCreateRule - Returning a string for a PowerShell Comand for CreateRule
        /// </summary>
        /// <param name="rule"></param>
        public string GetCommandCreateRule(FirewallRule rule)
        {
            // The description, display name and program are single-quoted and escaped, so they
            // reach PowerShell as literal text. The other fields go in unquoted and rely on their
            // string form being a valid parameter value.
            string cmd = "New-NetFirewallRule" +
                            $" -Action {rule.Action}" +
                            " -Description '" + EscapeSingleQuotes(rule.Description) + "'" +
                            " -DisplayName '" + EscapeSingleQuotes(rule.DisplayName) + "'" +
                            $" -EdgeTraversalPolicy {rule.EdgeTraversalPolicy}" +
                            " -Enabled " + rule.Enabled +
                            " -Program '" + EscapeSingleQuotes(rule.Program) + "'" +
                            $" -Profile {rule.Profile}" +
                            $" -Protocol {rule.Protocol}";

            return cmd;
        }

        /// <summary>
        /// Method EscapeSingleQuotes - doubles single quotes for use inside a single-quoted PowerShell string
        /// </summary>
        /// <param name="value"></param>
        private static string EscapeSingleQuotes(string value)
        {
            // Doubles each single quote, so "it's" becomes "it''s" and stays one literal inside
            // '...'. A null value stays null, and concatenation turns it into empty text between
            // the quotes.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Method CreateRule - usage of PowerShell Command:
        /// New-NetFirewallRule 
        /// -Action Allow 
        /// -Description "Evdanor" 
        /// -DisplayName "Execution PowerShell" 
        /// -EdgeTraversalPolicy Block 
        /// -Enabled True 
        /// -Program "%ProgramFiles%\PowerShell\7\pwsh.exe" 
        /// -Profile Domain 
        /// -Protocol Any
        /// </summary>
        public void CreateRule(FirewallRule rule)
        {

            string cmd = GetCommandCreateRule(rule);

            // When the process is already administrator, the command runs in-process with no
            // window or prompt. Otherwise an elevated helper process is required.
            if (CheckIfAdmin()) // check if already admin
            {
                _log?.Debug("[Evdanor.Helper][FirewallHelper] already admin");
                runPowerShell(cmd);
            }
            else // process must be admin for creating rules in firewall
            {
                _log?.Debug("[Evdanor.Helper][FirewallHelper] execution as admin necessary");

                runProcess(cmd, true);
            }
        }

        /// <summary>
        /// Method CreateRules - runs several PowerShell Commands like:
        /// New-NetFirewallRule 
        /// -Action Allow 
        /// -Description "Evdanor" 
        /// -DisplayName "Execution PowerShell" 
        /// -EdgeTraversalPolicy Block 
        /// -Enabled True 
        /// -Program "%ProgramFiles%\PowerShell\7\pwsh.exe" 
        /// -Profile Domain 
        /// -Protocol Any
        /// </summary>
        public void CreateRules(List<string> createRulesCommands)
        {
            if(createRulesCommands.Count > 0)
            {
                // All missing rules are joined with ";" into one script. This way only one
                // elevation prompt and one process are needed, however many rules are missing.
                string cmd = String.Join(";", createRulesCommands);
                if (CheckIfAdmin()) // check if already admin
                {
                    _log?.Debug("[Evdanor.Helper][FirewallHelper] already admin");
                    runPowerShell(cmd);
                }
                else // process must be admin for creating rules in firewall
                {
                    _log?.Debug("[Evdanor.Helper][FirewallHelper] execution as admin necessary");
                    runProcess(cmd, true);
                }
            }
        }

        /// <summary>
        /// Method runProcess - execute Process to (create FW rule via powershell)
        /// </summary>
        /// <param name="arguments">PowerShell Command</param>
        /// <param name="runAsAdmin">run the process elevated</param>
        private void runProcess(String arguments, Boolean runAsAdmin)
        {
            _log?.Info("[Evdanor.Helper][FirewallHelper] runProcess()");
            
            string processCommand = "powershell.exe";

            // Arguments are handed to powershell.exe as one command line, so several commands
            // joined with ";" run in a single elevated process. The hidden window and the
            // unrestricted execution policy apply only to that child process.
            arguments = @"" +
                @" -WindowStyle Hidden" +
                @" -ExecutionPolicy Unrestricted" + 
                @" " + arguments;

            _log?.Info("[INFO] Running process to set firewall rules...");
            _log?.Info("[INFO] PowerShell-Command: " + processCommand);
            _log?.Info("[INFO] PowerShell-Arguments: " + arguments);

            ProcessStartInfo startInfo = new ProcessStartInfo(processCommand, arguments);

            if (runAsAdmin)
            {
                // The "runas" verb asks the shell to start the process elevated, which can show a
                // UAC prompt. If the user declines, Process.Start throws, and the catch below logs
                // the error instead of rethrowing it.
                startInfo.Verb = "runas"; 
                startInfo.UseShellExecute = true;
                _log?.Info("[INFO] running process as Admin");
            }

            try
            {
                using (Process clientProcess = Process.Start(startInfo))
                {
                    if (clientProcess == null )
                    {
                        _log?.Info("[ERROR] Could not start process to set firewall rules.");
                        return;
                    }
                    int delay = 1000; // Milliseconds
                    // Polls once per second until the process exits. The loop has no timeout, so
                    // the caller blocks for as long as the child process runs.
                    do
                    {
                        if(!clientProcess.HasExited)
                        {
                            clientProcess.Refresh();
                            if (clientProcess.Responding)
                            {
                                _log?.Info("[INFO] Process Status = Running");
                            }
                            else
                            {
                                _log?.Info("[INFO] Process Status = Not Responding");
                            }
                        }
                    }
                    while (!clientProcess.WaitForExit(delay));

                    _log?.Info("[INFO] Process finished - closing process ...");
                    // Free resources associated with process.
                    clientProcess.Close();
                }
            }
            catch (Exception e)
            {
                _log?.Exception(e);
            }
        }

        /// <summary>
        /// Method runPowerShell - execute PowerShell within a Process to (create FW rule)
        /// </summary>
        /// <param name="psCommand">PowerShell Command</param>
        private Collection<PSObject> runPowerShell(String psCommand)
        {
            // Stays null if the script throws; callers must handle a null result.
            Collection<PSObject> rulesInPulled = null;

            try 
            {
                // create Powershell runspace
                using(PowerShell ps = PowerShell.Create())
                {
                    // specify the script code to run.
                    ps.AddScript(psCommand);

                    // execute the script and await the result.
                    rulesInPulled = ps.Invoke();
                }
            }
            catch(Exception e)
            {
                _log?.Exception(e);
            }

            return rulesInPulled;
        }


        /// <summary>
        /// Method CheckIfAdmin - check if we are admin
        /// </summary>
        /// <returns>bool if we have admin</returns>
        private bool CheckIfAdmin()
        {
            bool isAdmin = false;

            try
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    WindowsPrincipal principal = new WindowsPrincipal(identity);
                    // Returns true only when the token is elevated. Under UAC, a non-elevated
                    // member of Administrators gets false.
                    isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
            catch (Exception e)
            {
                // Any failure counts as "not admin", so the code falls back to the elevated
                // process path.
                _log?.Exception(e);
            }

            return isAdmin;
        }
    }
}
