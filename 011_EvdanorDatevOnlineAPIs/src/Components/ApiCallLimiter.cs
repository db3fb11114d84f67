/*
 * Delays callers once more than 480 calls fall within one minute, pausing them for whatever
 * remains of that minute. The counter and the window start are static, so every instance shares
 * one budget, and Init resets both.
 */
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;
using Evdanor.Logging.Interfaces;
using System;
using System.Threading.Tasks;

namespace Evdanor.Datev.OnlineAPIs.Components
{
    public class ApiCallLimiter : IApiCallLimiter
    {
        private readonly ILogger _log;
        private static int _countRequests;

        private static DateTime _apiCallDateTimeStart;

        public ApiCallLimiter(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        public void Init()
        {
            _log.Info("InitApiCallLimiter()");
            _countRequests = 0;
            _apiCallDateTimeStart = DateTime.Now;
        }
        public async Task AwaitApiCallLimiter()
        {
            int secondsElapsed = Convert.ToInt32((DateTime.Now - _apiCallDateTimeStart).TotalSeconds);

            _countRequests++;

            // For example, the 481st call at 45 seconds waits 15 seconds. The elapsed time was
            // taken before the delay, so the next call measures 60 or more and restarts the
            // window.
            if (_countRequests > 480 && secondsElapsed < 60)
            {
                int secondsToWait = 60 - secondsElapsed;
                _log.Warn($"prevent possible 429 - too many requests - waiting {secondsToWait} seconds ... (requests: {_countRequests})");
                await Task.Delay(secondsToWait * 1000);
            }

            if (secondsElapsed >= 60)
            {
                Init();
            }
        }
    }
}
