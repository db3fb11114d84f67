using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evdanor.Config.Components;

namespace Evdanor.Config.Interfaces
{
    /// <summary>
    /// Interface for collecting and zipping log and configuration files
    /// </summary>
    public interface ILogFilesCollector
    {
        /// <summary>
        /// Path to the log files
        /// </summary>
        string LogFilesPath { get; set; }
        
        /// <summary>
        /// Path to temporary directory
        /// </summary>
        string TempPath { get; set; }
        
        /// <summary>
        /// Date for which log files should be collected
        /// </summary>
        DateTime LogDateTime { get; set; }

        /// <summary>
        /// List of error messages that occurred during collection
        /// </summary>
        List<string> ErrorMessages { get; }
        
        /// <summary>
        /// Path to the audit log file (Audit.md). When set, the file is copied 
        /// to the transfer directory as audit_{SABO_ID}.md before the archive is packed.
        /// </summary>
        string AuditLogFilePath { get; set; }

        /// <summary>
        /// Collects log files and configuration files and creates a zip archive
        /// </summary>
        /// <param name="maxSizeBytes">Maximum allowed total size of the archive files in bytes</param>
        /// <param name="cancellationToken">Token to allow cancellation of the operation</param>
        /// <returns>Path to the created zip archive file</returns>
        Task<string> CollectAndZipLogFilesAsync(long maxSizeBytes = 125829120, CancellationToken cancellationToken = default);

        /// <summary>
        /// Collects a Evdanor config file for the given file identifier and
        /// copies it to the transfer directory as <c>config_{fileIdentifier}_{SABO_ID}.xml</c>.
        /// </summary>
        string CollectEvdanorConfig(string fileIdentifier);

        /// <summary>
        /// Gets the total size of log files for a specific date (log + timelog files).
        /// </summary>
        /// <param name="logDate">Date to get log file sizes for</param>
        /// <returns>Total size in bytes</returns>
        long GetLogFilesSizeForDate(DateTime logDate);

        /// <summary>
        /// Gets information about individual log files (log + timelog) for a specific date.
        /// </summary>
        /// <param name="logDate">Date to get log file info for</param>
        /// <returns>List of LogFileInfo for files that exist on disk</returns>
        List<LogFileInfo> GetLogFilesInfoForDate(DateTime logDate);

        /// <summary>
        /// Tries to remove a file from the Evdanor transfer directory after successful upload.
        /// </summary>
        /// <param name="uploadFile">UNC path received from the API (e.g. \\server\share\Archiv\file.zip)</param>
        void TryRemoveUploadedFile(string uploadFile);
    }
}
