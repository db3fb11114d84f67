/*
 * Drives a locally installed remote-support client through its command line and reports its ID to
 * a web API. The client executable is a fixed path that is checked for existence before use; the
 * ID, config and password methods each run it with one switch through IProcessUtil2 and treat exit
 * code 0 as success. The API method gets a token and then posts the client ID with it. Each Try
 * method catches exceptions, logs them and returns false instead of throwing.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Helpers
{
    public class EvdanorRustDeskClientHelper : IEvdanorRustDeskClientHelper
    {
        /// <summary>
        /// Sent to the API as the program name alongside the client ID.
        /// </summary>
        public const string SB_API_REMOTE_CLIENT_PROGRAM_NAME = "RustDesk";

        private const string SB_RUST_DESK_CLIENT_EXE = @"C:\Program Files\evdanor-Fernwartung\evdanor-Fernwartung.exe";
        
        public const string SB_RUST_DESK_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\evdanor-Fernwartung";

        private readonly ILogger _log;
        private readonly IFileWrapper _fileWrapper;
        private readonly IProcessUtil2 _processUtil2;
        private readonly IEvdanorApiClient2 _evdanorApiClient2;

        public EvdanorRustDeskClientHelper(ILogger logger, IFileWrapper fileWrapper, IProcessUtil2 processUtil2, IEvdanorApiClient2 evdanorApiClient2)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _fileWrapper = fileWrapper;
            _processUtil2 = processUtil2;
            _evdanorApiClient2 = evdanorApiClient2;
        }

        /// <summary>
        /// Returns null rather than throwing when the file is absent, after logging an error; the
        /// Try methods then pass that null on to the process runner.
        /// </summary>
        public string GetRustDeskClientExe()
        {
            if (_fileWrapper.Exists(SB_RUST_DESK_CLIENT_EXE))
                return SB_RUST_DESK_CLIENT_EXE;
            else
                _log.Error($"RustDesk Client Exe ('{SB_RUST_DESK_CLIENT_EXE}') not found!");

            return null;
        }

        public bool IsInstalled()
        {
            return _fileWrapper.Exists(SB_RUST_DESK_CLIENT_EXE);
        }

        public bool TryGetRustDeskClientId(out string clientId)
        {
            _log.Info($"TryGetRustDeskClientId()");

            clientId = null;

            try
            {
                string exe = GetRustDeskClientExe();
                string arguments = $"--get-id";
                string output;

                var result = _processUtil2.RunProcess(exe, arguments, false, out output, true);

                _log.Debug($"output: '{output}'");

                // Success needs both exit code 0 and some output; the ID is the output with
                // surrounding whitespace trimmed, so " 123 456 789\n" becomes "123 456 789".
                if (result == 0 && !(string.IsNullOrEmpty(output)))
                {
                    clientId = output.Trim();
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
        }

        public bool TrySetRustDeskClientConfig(string configString)
        {
            _log.Info($"TrySetRustDeskClientConfig()");

            try
            {
                string exe = GetRustDeskClientExe();
                // The whole config string is wrapped in one pair of double quotes so it arrives as
                // a single argument.
                string arguments = $"--config \"{configString}\"";
                string output;

                var result = _processUtil2.RunProcess(exe, arguments, false, out output, true);

                _log.Debug($"output: '{output}'");

                return result == 0;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
        }

        public bool TrySetRustDeskClientPassword(string clientPassword)
        {
            // Only the method name is logged here, not the password; the runner's output is still
            // logged at debug level below.
            _log.Info($"TrySetRustDeskClientPassword()");

            try
            {
                string exe = GetRustDeskClientExe();
                string arguments = $"--password \"{clientPassword}\"";
                string output;

                var result = _processUtil2.RunProcess(exe, arguments, false, out output, true);

                _log.Debug($"output: '{output}'");

                return result == 0;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
        }

        public async Task<bool> TrySendRustDeskClientIdToApiAsync(string hardwareId, string activationCode, string clientId)
        {
            _log.Info($"TrySendRustDeskClientIdToApiAsync( clientId: '{clientId}' )");

            try
            {
                // A fresh token is requested on every call from the hardware ID and activation
                // code; a failure in either this call or the post ends in the catch.
                string token = await _evdanorApiClient2.GetTokenAsync(hardwareId, activationCode);

                return await _evdanorApiClient2.PostRemoteClientIdAsync(token, hardwareId, SB_API_REMOTE_CLIENT_PROGRAM_NAME, clientId);

            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
        }

        private string GetTempFile()
        {
            // Builds a unique file name in the user's temp folder by embedding a new GUID; no file
            // is created here.
            return Path.Combine(Path.GetTempPath(), $"sb.RustDeskClientId-{Guid.NewGuid().ToString()}.txt");
        }
    }
}
