using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers
{
    /// <summary>
    /// Removes the Windows capability "PowerShell ISE" with DISM (016 VersionUpdate is its only
    /// caller, so it lives in 016 under the helper namespace the caller imports).
    /// </summary>
    public class PowerShellIseSetup : IPowerShellIseSetup
    {
        private const string CAPABILITY_NAME = "Microsoft.Windows.PowerShell.ISE~~~~0.0.1.0";

        private readonly ILogger _log;

        public PowerShellIseSetup(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        /// <summary>
        /// True when DISM ends with exit code 0; DISM needs an elevated process.
        /// </summary>
        public async Task<bool> UninstallPowershellIseAsync()
        {
            _log.Info("UninstallPowershellIseAsync()");
            try
            {
                var exitCode = await Task.Run(() => new ProcessUtil2(_log).RunProcess("dism.exe", $"/Online /Remove-Capability /CapabilityName:{CAPABILITY_NAME} /NoRestart", false, out _));
                return exitCode == 0;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
        }
    }
}
