/*
 * Defines a downloader that writes a remote address to a local file. It raises progress and
 * completion events and has a settable cancellation token.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Evdanor.Models.Interfaces
{
    public interface IFileDownloader
    {
        CancellationToken CancellationToken { get; set; }

        event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

        event EventHandler<AsyncCompletedEventArgs> DownloadFileCompleted;

        void StartDownload(string downloadAddress, string localFile);
        /// <summary>
        /// Overloads with a TimeSpan let the caller set a timeout; without one, the timeout is left
        /// to the implementation.
        /// </summary>
        void StartDownload(string downloadAddress, string localFile, TimeSpan timeout);
        Task StartDownloadAsync(string downloadAddress, string localFile);
        Task StartDownloadAsync(string downloadAddress, string localFile, TimeSpan timeout);

    }
}
