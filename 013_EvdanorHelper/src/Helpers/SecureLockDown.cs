/*
 * Switches an installed Secure Lockdown tool between allow and disallow by starting its executable
 * at a fixed path with that word as the argument.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers
{
    public class SecureLockDown : ISecureLockDown
    {
        private const string SECURE_LOCK_DOWN = @"C:\Program Files (x86)\Inteset\Secure Lockdown - MAE\AppInstGrd.exe";

        private readonly ILogger _log;

        public SecureLockDown(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        public bool Allow()
        {
            _log.Info("Allow()");
            return RunSecureLockDown("allow");
        }

        public bool Disallow()
        {
            _log.Info("Disallow()");
            return RunSecureLockDown("disallow");
        }

        private bool RunSecureLockDown(string arguments)
        {
            bool success = false;

            try
            {
                // A missing executable only logs a warning and yields false.
                if (File.Exists(SECURE_LOCK_DOWN))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(SECURE_LOCK_DOWN)
                    {
                        Arguments = arguments
                    });

                    // Success means the process was started; the method does not wait for it or
                    // read its exit code.
                    success = true;
                }
                else
                    _log.Warn($"SecureLockDown not installed!");
            }
            catch (Exception e)
            {
                // Start failures are logged and reported as false rather than thrown.
                _log.Exception(e);
            }

            return success;
        }
    }
}
