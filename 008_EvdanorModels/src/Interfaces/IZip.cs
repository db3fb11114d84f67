/*
 * Defines a disposable zip wrapper. AddFile, AddDirectory and ExtractToDirectory take no archive
 * path, so Init must bind the archive file first, optionally with a cancellation token. Extraction
 * reports progress through an event.
 */
using System;
using System.Threading;
using Evdanor.Models.EventArgs;
using Evdanor.Models.Enums;

namespace Evdanor.Models.Interfaces
{
    public interface IZip: IDisposable
    {
        #region Properties
        CancellationToken CancellationToken { get; set; }
        
        ZipCompressionLevel ZipCompressionLevel { get; set; }
        #endregion

        #region Events

        event EventHandler<ExtractProgressEventArgs> ExtractProgress;
        #endregion
        
        #region Public methods

        void Init(string zipFile);
        void Init(string zipFile, CancellationToken cancellationToken);

        /// <summary>
        /// entryName defaults to null when it is omitted.
        /// </summary>
        void AddFile(string file, string entryName = null);

        void AddDirectory(string dir, string entryName = null);

        void ExtractToDirectory(string extractPath);
        #endregion
    }
}
