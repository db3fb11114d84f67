/*
 * Downloads a file from a URL to a local path through WebClient. It logs each start and any
 * failure, and re-raises the client's progress and completion events as this class's own events.
 * Each of the two StartDownload and two StartDownloadAsync overloads creates a fresh client and
 * hooks the shared handlers. It then registers WebClient_OnCancel on the CancellationToken
 * property and removes the handlers afterwards. The timeout overloads use WebClientWithTimeout,
 * which applies the timeout to every WebRequest it creates.
 */
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Evdanor.Helper.Helpers
{
    public class FileDownloader : IFileDownloader
    {
        private readonly ILogger _log;
        /// <summary>
        /// The most recent client of each kind is kept here so WebClient_OnCancel can reach it;
        /// each call replaces the reference.
        /// </summary>
        private WebClient _webClient;
        private WebClientWithTimeout _webClientWithTimeout;

        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;
        public event EventHandler<AsyncCompletedEventArgs> DownloadFileCompleted;

        /// <summary>
        /// The default None token never cancels, so registering on it has no effect. The token is
        /// read at each call, so setting it only affects later downloads.
        /// </summary>
        public CancellationToken CancellationToken { get; set; } = CancellationToken.None;

        public FileDownloader(ILogger logger)
        {
            // Every method logs through _log, so a null logger is rejected here rather than
            // failing later.
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        public FileDownloader(ILogger logger, CancellationToken cancellationToken)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            CancellationToken = cancellationToken;
        }

        public void StartDownload(string downloadAddress, string localFile)
        {
            _log.Info($"StartDownload( downloadAddress: '{downloadAddress}', localFile: '{localFile}' )");
            try
            {
                _webClient = new WebClient { };
                // Cancelling the token later calls WebClient_OnCancel, which cancels both stored
                // clients.
                CancellationToken.Register(WebClient_OnCancel);
                _webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                _webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;
                _webClient.DownloadFile(new Uri(downloadAddress), localFile);
                return;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                throw;
            }
            finally
            {
                // Handlers are removed on success and on failure, so the finished client no longer
                // forwards to this instance's events.
                _webClient.DownloadProgressChanged -= WebClient_DownloadProgressChanged;
                _webClient.DownloadFileCompleted -= WebClient_DownloadFileCompleted;
            }
        }

        public void StartDownload(string downloadAddress, string localFile, TimeSpan timeout)
        {
            _log.Info($"StartDownload( downloadAddress: '{downloadAddress}', localFile: '{localFile}', timeout: '{timeout}' )");
            try
            {
                _webClientWithTimeout = new WebClientWithTimeout { };
                // The TimeSpan is truncated to whole milliseconds as an int; for example, 30
                // seconds becomes 30000.
                _webClientWithTimeout.Timeout = (int)timeout.TotalMilliseconds;
                CancellationToken.Register(WebClient_OnCancel);
                _webClientWithTimeout.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                _webClientWithTimeout.DownloadFileCompleted += WebClient_DownloadFileCompleted;
                // DownloadFileAsync returns before the transfer ends, so transfer errors arrive
                // through WebClient_DownloadFileCompleted. The catch only sees failures in
                // starting, such as a malformed address thrown by new Uri.
                _webClientWithTimeout.DownloadFileAsync(new Uri(downloadAddress), localFile);
                return;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                throw;
            }
            finally
            {
                // Right after a successful async start the client is busy, so the handlers stay
                // attached and progress and completion still reach subscribers. They are removed
                // here only if the start did not leave the client running.
                if (!_webClientWithTimeout.IsBusy)
                {
                    _webClientWithTimeout.DownloadProgressChanged -= WebClient_DownloadProgressChanged;
                    _webClientWithTimeout.DownloadFileCompleted -= WebClient_DownloadFileCompleted;
                }
            }
        }

        public async Task StartDownloadAsync(string downloadAddress, string localFile)
        {
            _log.Info($"StartDownload( downloadAddress: '{downloadAddress}', localFile: '{localFile}' )");
            try
            {
                _webClient = new WebClient { };
                CancellationToken.Register(WebClient_OnCancel);
                _webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                _webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;
                // A failed or cancelled download faults the awaited task, which lands in the catch
                // and is logged and rethrown.
                await _webClient.DownloadFileTaskAsync(new Uri(downloadAddress), localFile);
                return;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                throw;
            }
            finally
            {
                _webClient.DownloadProgressChanged -= WebClient_DownloadProgressChanged;
                _webClient.DownloadFileCompleted -= WebClient_DownloadFileCompleted;
            }
        }

        public async Task StartDownloadAsync(string downloadAddress, string localFile, TimeSpan timeout)
        {
            _log.Info($"StartDownload( downloadAddress: '{downloadAddress}', localFile: '{localFile}', timeout: '{timeout}' )");
            try
            {
                _webClientWithTimeout = new WebClientWithTimeout { };
                _webClientWithTimeout.Timeout = (int)timeout.TotalMilliseconds;
                CancellationToken.Register(WebClient_OnCancel);
                _webClientWithTimeout.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                _webClientWithTimeout.DownloadFileCompleted += WebClient_DownloadFileCompleted;
                await _webClientWithTimeout.DownloadFileTaskAsync(new Uri(downloadAddress), localFile);
                return;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                throw;
            }
            finally
            {
                _webClientWithTimeout.DownloadProgressChanged -= WebClient_DownloadProgressChanged;
                _webClientWithTimeout.DownloadFileCompleted -= WebClient_DownloadFileCompleted;
            }
        }

        /// <summary>
        /// The null-conditional calls skip a client kind that has not been created yet. The method
        /// runs on whichever thread cancels the token.
        /// </summary>
        private void WebClient_OnCancel()
        {
            _log.Warn("WebClient_OnCancel()");
            _webClient?.CancelAsync();
            _webClientWithTimeout?.CancelAsync();
        }

        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The sender is replaced by the type object, so subscribers cannot tell which client
            // raised the event.
            DownloadProgressChanged?.Invoke(typeof(FileDownloader), e);
        }

        private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Both the error and its inner exception are logged, because the outer WebException
            // often wraps the real cause. The event is forwarded either way, so subscribers also
            // see failed and cancelled completions.
            if (e.Error != null)
            {
                _log.Exception(e.Error);
                if (e.Error.InnerException != null)
                {
                    _log.Exception(e.Error.InnerException);
                }
            }
            DownloadFileCompleted?.Invoke(typeof(FileDownloader), e);
        }
    }

    /// <summary>
    /// A WebClient whose requests time out after Timeout milliseconds, defaulting to 10000 (10
    /// seconds).
    /// </summary>
    public class WebClientWithTimeout : WebClient
    {
        public int Timeout { get; set; } = 10000;

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest w = base.GetWebRequest(uri);
            // The value is copied into each request as it is created, so Timeout must be set
            // before a download begins.
            w.Timeout = Timeout;
            return w;
        }

        /// <summary>
        /// Because this method hides rather than overrides the base one, it only runs when the call
        /// is made on a reference typed as WebClientWithTimeout.
        /// </summary>
        public new async Task<string> DownloadStringTaskAsync(Uri address)
        {
            Task<string> t = base.DownloadStringTaskAsync(address);

            // This races the download against a delay of Timeout milliseconds. If the delay
            // finishes first, the client is cancelled, and awaiting t then surfaces that
            // cancellation instead of a result.
            if (await Task.WhenAny(t, Task.Delay(Timeout)) != t)
                CancelAsync();

            return await t;
        }
    }
}
