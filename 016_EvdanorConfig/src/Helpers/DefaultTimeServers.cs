using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers
{
    /// <summary>
    /// The NTP servers a station gets by default, in the order they are tried (016
    /// VersionUpdateHelper is its only caller, so it lives in 016 under the helper namespace the
    /// caller imports).
    /// </summary>
    public class DefaultTimeServers
    {
        private readonly ILogger _log;

        public DefaultTimeServers(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        /// <summary>
        /// The German legal time servers of the PTB first, then the Windows default server.
        /// </summary>
        public List<string> GetDefaultNtpServers()
        {
            _log.Info("GetDefaultNtpServers()");
            return new List<string> { "ptbtime1.ptb.de", "ptbtime2.ptb.de", "ptbtime3.ptb.de", "time.windows.com" };
        }
    }
}
