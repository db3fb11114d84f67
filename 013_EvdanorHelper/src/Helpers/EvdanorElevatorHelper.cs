/*
 * Builds command lines for an external elevator executable and runs it to launch another program,
 * change a registry value or manage a Windows service. Each constructor resolves the elevator's
 * path once through an installation-path helper and stores it in ElevatorExe, which the run
 * methods then use. Each public method logs its inputs, turns them into a flag string with one of
 * the private Build methods, and hands that string to a process runner. Plain runs and registry
 * changes go through the static ProcessUtil, and result-returning runs and service changes go
 * through the injected IProcessUtil2, with exit code 0 meaning success.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Helper.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;

namespace Evdanor.Helper.Helpers
{
    public class EvdanorElevatorHelper : IEvdanorElevatorHelper
    {
        private readonly ILogger _log;
        private readonly IProcessUtil2 _processUtil2;
        /// <summary>
        /// Set from the installation-path helper at construction; its public setter lets callers
        /// point this helper at another elevator binary.
        /// </summary>
        public string ElevatorExe { get; set; }

        /// <summary>
        /// Builds its own ProcessUtil2 and InstallationPathHelper around the given logger; a null
        /// logger throws before anything else is created.
        /// </summary>
        public EvdanorElevatorHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception($"ILogger not initialized!");
            _processUtil2 = new ProcessUtil2(_log);

            IInstallationPathHelper installationPathHelper = new InstallationPathHelper(_log);

            ElevatorExe = installationPathHelper.GetEvdanorElevator();
        }

        public EvdanorElevatorHelper(ILogger logger, IProcessUtil2 processUtil2)
        {
            _log = logger ?? throw new Exception($"ILogger not initialized!");
            _processUtil2 = processUtil2 ?? throw new Exception($"IProcessUtil2 not initialized!");

            IInstallationPathHelper installationPathHelper = new InstallationPathHelper(_log);

            ElevatorExe = installationPathHelper.GetEvdanorElevator();
        }

        /// <summary>
        /// The given path helper is used only once, to read the elevator path, and is not kept as a
        /// field.
        /// </summary>
        public EvdanorElevatorHelper(ILogger logger, IProcessUtil2 processUtil2, IInstallationPathHelper installationPathHelper)
        {
            _log = logger ?? throw new Exception($"ILogger not initialized!");
            _processUtil2 = processUtil2 ?? throw new Exception($"IProcessUtil2 not initialized!");

            ElevatorExe = installationPathHelper.GetEvdanorElevator();
        }

        public void RunWithElevator(string elevatedExe, string exeArguments)
        {
            _log.Info($"RunWithElevator( elevatedExe: '{elevatedExe}', exeArguments: '{exeArguments}' )");

            string elevatorArgs = BuildRunArguments(elevatedExe, exeArguments);

            // ProcessUtil is static, so its Logger is shared by all callers; it is set here on
            // each call so the run logs through this instance's logger.
            ProcessUtil.Logger = _log;
            ProcessUtil.RunProcess(ElevatorExe, elevatorArgs, true, true);
        }

        public bool RunWithResult(string elevatedExe, string exeArguments, out int returnCode, out string output)
        {
            _log.Info($"RunWithResult( elevatedExe: '{elevatedExe}', exeArguments: '{exeArguments}' )");

            string elevatorArgs = BuildRunArguments(elevatedExe, exeArguments);

            // Any non-zero exit code from the elevator makes the method return false, while
            // returnCode and output still carry the details.
            returnCode = _processUtil2.RunProcess(ElevatorExe, elevatorArgs, true, out output, false);

            return returnCode == 0;
        }

        public void ModifyRegistryWithElevator(RegistryModifyMode registryModifyMode, string registryKeyName, string registryValueName, object registryValue, RegistryValueKind registryValueKind, RegistryView registryView)
        {
            _log.Info($"ModifyRegistryWithElevator( registryModifyMode: '{registryModifyMode}', registryKeyName: '{registryKeyName}', registryValueName: '{registryValueName}', registryValue: '{registryValue}', registryValueKind: '{registryValueKind}', registryView: '{registryView}' )");

            string elevatorArgs = BuildRegistryArguments(registryModifyMode, registryKeyName, registryValueName, registryValue, registryValueKind, registryView);

            ProcessUtil.Logger = _log;
            ProcessUtil.RunProcess(ElevatorExe, elevatorArgs, true, true);
        }

        public bool ModifyWindowsServiceWithElevator(WindowsServiceModifyMode windowsServiceModifyMode, string windowsServiceName, out int returnCode, out string output, string binPath = null, string displayName = null, string description = null, ScStartType startType = ScStartType.Auto, bool waitForStatus = false, int waitForStatusTimeout = 0)
        {
            _log.Info($"ModifyWindowsServiceWithElevator( windowsServiceModifyMode: '{windowsServiceModifyMode}', windowsServiceName: '{windowsServiceName}', binPath: '{binPath}', displayName: '{displayName}', description: '{description}', startType: '{startType}', waitForStatus: '{waitForStatus}', waitForStatusTimeout: '{waitForStatusTimeout}' )");

            string elevatorArgs = BuildWindowsServiceArguments(windowsServiceModifyMode, windowsServiceName, binPath, displayName, description, startType, waitForStatus, waitForStatusTimeout);

            // Service changes use the admin run path, which returns no captured text, so output is
            // filled with the fixed marker N/A.
            returnCode = _processUtil2.RunProcessAsAdmin(ElevatorExe, elevatorArgs, true);
            output = "N/A";

            return returnCode == 0;
        }

        private string BuildRunArguments(string exe, string arguments)
        {
            // For exe C:\App\a.exe and arguments /s this yields -Run "C:\App\a.exe" -Params "/s"
            // -DisableSecureLockDown -NoReadLine; null or empty arguments drop the -Params part.
            string elevatorArgs = $"-Run \"{exe}\"";

            if (!string.IsNullOrEmpty(arguments))
                elevatorArgs += $" -Params \"{arguments}\"";

            elevatorArgs += $" -DisableSecureLockDown";

            elevatorArgs += $" -NoReadLine";

            return elevatorArgs;
        }

        private string BuildRegistryArguments(RegistryModifyMode registryModifyMode, string registryKeyName, string registryValueName, object registryValue, RegistryValueKind registryValueKind, RegistryView registryView)
        {
            // Registry32 and Registry64 map to the short numbers 32 and 64; any other view is
            // passed as its enum name.
            string view = registryView switch
            {
                RegistryView.Registry32 => "32",
                RegistryView.Registry64 => "64",
                _ => registryView.ToString()
            };

            // registryValue is inserted through its string form, so callers such as
            // StartupSettingsRegistry pass values already as text like "1".
            string elevatorArgs = $"-Registry {registryModifyMode} -RegistryName \"{registryKeyName}\" -RegistryKey \"{registryValueName}\" -RegistryValue \"{registryValue}\" -RegistryValueKind \"{registryValueKind}\" -RegistryView \"{view}\"" +
                                  $" -DisableSecureLockDown" +
                                  $" -NoReadLine";

            return elevatorArgs;
        }

        private string BuildWindowsServiceArguments(WindowsServiceModifyMode windowsServiceModifyMode, string windowsServiceName, string binPath = null, string displayName = null, string description = null, ScStartType startType = ScStartType.Auto, bool waitForStatus = false, int waitForStatusTimeout = 0)
        {
            // Only flags relevant to the mode are appended: Add sends bin path, display name and
            // start type (description only if non-empty), Start and Stop may add a wait flag,
            // SetStartType sends the start type, and any other mode sends just the name.
            string elevatorArgs = $"-WindowsService {windowsServiceModifyMode} -WindowsServiceName \"{windowsServiceName}\"";

            if (windowsServiceModifyMode == WindowsServiceModifyMode.Add)
            {
                elevatorArgs += $" -WindowsServiceBinPath \"{binPath}\"";
                elevatorArgs += $" -WindowsServiceDisplayName \"{displayName}\"";
                elevatorArgs += $" -WindowsServiceStartType \"{startType}\"";

                if (!string.IsNullOrEmpty(description))
                    elevatorArgs += $" -WindowsServiceDescription \"{description}\"";
            }
            else if (windowsServiceModifyMode == WindowsServiceModifyMode.Start || windowsServiceModifyMode == WindowsServiceModifyMode.Stop)
            {
                if (waitForStatus)
                {
                    elevatorArgs += $" -WindowsServiceWaitForStatus";

                    // A timeout of 0 leaves this flag off; Stop on svc with waitForStatus true and
                    // timeout 30 gives -WindowsService Stop -WindowsServiceName "svc"
                    // -WindowsServiceWaitForStatus -WindowsServiceWaitForStatusTimeout "30"
                    // -NoReadLine.
                    if (waitForStatusTimeout != 0)
                        elevatorArgs += $" -WindowsServiceWaitForStatusTimeout \"{waitForStatusTimeout}\"";
                }
            }
            else if (windowsServiceModifyMode == WindowsServiceModifyMode.SetStartType)
            {
                elevatorArgs += $" -WindowsServiceStartType \"{startType}\"";
            }

            // Unlike the run and registry strings, service commands end with -NoReadLine alone and
            // carry no -DisableSecureLockDown flag.
            elevatorArgs += " -NoReadLine";

            return elevatorArgs;
        }
    }
}
