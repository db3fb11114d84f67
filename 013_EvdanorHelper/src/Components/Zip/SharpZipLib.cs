/*
 * Wraps a SharpZipLib ZipFile for adding files to one archive and extracting it. The constructor
 * only stores the path and token. An Init overload must run before adding or extracting, since
 * those calls use the archive that Init opens or creates. Each add is wrapped in its own
 * BeginUpdate/CommitUpdate pair, tracked by a flag so the archive is written at the end of every
 * add. Extraction raises ExtractProgress before, during and after the run, checks the cancellation
 * token before each entry, and closes the archive when it finishes.
 */
using System;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Enums;
using Evdanor.Models.EventArgs;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Components.Zip
{
    public class SharpZipLib : IZip, IDisposable
    {
        private readonly ILogger _log;
        private readonly IFileWrapper _fileWrapper;
        private ZipFile? _zip;
        private string _zipFileName;
        /// <summary>
        /// True between BeginUpdate and CommitUpdate; Dispose uses it to commit an update that is
        /// still open.
        /// </summary>
        private bool _isBeginUpdateStarted;

        public event EventHandler<ExtractProgressEventArgs>? ExtractProgress;

        private void OnExtractProgress(ExtractProgressEventArgs e)
        {
            // The sender is the SharpZipLib type object, not this instance.
            ExtractProgress?.Invoke(typeof(SharpZipLib), e);
        }

        public CancellationToken CancellationToken { get; set; }

        public ZipCompressionLevel ZipCompressionLevel { get; set; }

        public SharpZipLib(ILogger logger, IFileWrapper fileWrapper, string zipFile, CancellationToken cancellationToken)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");

            _zipFileName = zipFile;
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Opens the path as an existing archive, without the create-on-failure handling of the
        /// other overload.
        /// </summary>
        public void Init(string zipFile)
        {
            _zipFileName = zipFile;
            _zip = new ZipFile(_zipFileName);
        }

        public void Init(string zipFile, CancellationToken cancellationToken)
        {
            _zipFileName = zipFile;
            CancellationToken = cancellationToken;

            // An existing file that SharpZipLib rejects with ZipException is replaced by a new
            // empty archive at the same path. A missing file is created fresh.
            if (_fileWrapper.Exists(zipFile))
            {
                try
                {
                    _zip = new ZipFile(_zipFileName);
                }
                catch (ZipException)
                {
                    // Overwrite
                    _zip = ZipFile.Create(zipFile);
                }
            }
            else
            {
                _zip = ZipFile.Create(zipFile);
            }
        }

        public void AddFile(string file, string entryName = null)
        {
            BeginUpdate();

            // The entry name defaults to the bare file name, e.g. "C:\data\a.txt" is stored as
            // "a.txt".
            if (string.IsNullOrEmpty(entryName))
            {
                entryName = Path.GetFileName(file);
            }

            // Added as file directly.
            _zip.Add(file, entryName);

            CommitUpdate();
        }

        public void AddDirectory(string dir, string entryName = null)
        {
            BeginUpdate();

            if (string.IsNullOrEmpty(entryName))
            {
                entryName = Path.GetFileName(dir);
            }

            // Нужно добавлять вручную, файлы непосредственно в корневую папку, и каталоги отдельно!
            _zip.AddDirectory(entryName);

            // Directory.GetFiles returns only the directory's top-level files, so subfolders are
            // not added. Each file is stored under entryName, e.g. "logs" plus "a.txt" becomes
            // "logs\a.txt" on Windows.
            string[] sourceDirFiles = Directory.GetFiles(dir);
            foreach (string fullName in sourceDirFiles)
            {
                _zip.Add(fullName, Path.Combine(entryName, Path.GetFileName(fullName)));
            }

            CommitUpdate();
        }

        private void BeginUpdate()
        {
            // Guards against calling BeginUpdate on an archive that is already in update mode.
            if (_isBeginUpdateStarted) return;

            _zip.BeginUpdate();
            _isBeginUpdateStarted = true;
        }

        private void CommitUpdate()
        {
            if (_isBeginUpdateStarted == false) return;

            _zip.CommitUpdate();
            _isBeginUpdateStarted = false;
        }

        /// <summary>
        /// Errors are logged and then rethrown, and the archive is always closed at the end, so the
        /// instance cannot be used again after extracting.
        /// </summary>
        public void ExtractToDirectory(string extractPath)
        {
            try
            {
                OnExtractProgress(new ExtractProgressEventArgs
                {
                    EntriesTotal = _zip.Count,
                    EntriesExtracted = 0,
                    TotalBytesToTransfer = 0,
                    BytesTransferred = 0,
                    EventType = ZipProgressEventType.ExtractingBeforeExtractEntry
                });

                // An empty or null path extracts into the current directory.
                var extractRoot = Path.GetFullPath(string.IsNullOrEmpty(extractPath) ? "." : extractPath);
                // The trailing separator keeps the prefix check below exact: root "C:\out" must
                // not accept "C:\output\x.txt", which shares the text "C:\out".
                var extractRootWithSeparator = Path.EndsInDirectorySeparator(extractRoot)
                    ? extractRoot
                    : extractRoot + Path.DirectorySeparatorChar;

                var entriesCount = 0;
                foreach (ZipEntry entry in _zip)
                {
                    // Cancelling returns without the final ExtractingAfterExtractAll event, but
                    // the finally block still closes the archive.
                    if (CancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // Zip entry names use '/', which is converted to the local separator before
                    // paths are combined.
                    var currentEntry = entry.Name.Replace('/', Path.DirectorySeparatorChar);

                    // Directory entries are not written themselves. The folders a file needs are
                    // created from its path further down.
                    if (entry.IsFile)
                    {
                        // Manipulate the output filename here as desired.
                        var fullZipToPath = Path.GetFullPath(Path.Combine(extractRoot, currentEntry));
                        // Entries that resolve outside the root are skipped, e.g. root "C:\out"
                        // with entry "..\x.txt" gives "C:\x.txt", which lacks the "C:\out\"
                        // prefix.
                        if (!fullZipToPath.StartsWith(extractRootWithSeparator, StringComparison.OrdinalIgnoreCase))
                        {
                            _log.Warn($"Skipping zip entry '{entry.Name}' outside of extraction path '{extractRoot}'");
                            continue;
                        }

                        var buffer = new byte[4096]; // 4K is optimum
                        var zipStream = _zip.GetInputStream(entry);

                        var directoryName = Path.GetDirectoryName(fullZipToPath);

                        if (string.IsNullOrEmpty(directoryName) == false)
                        {
                            Directory.CreateDirectory(directoryName);
                        }

                        // Unzip file in buffered chunks. This is just as fast as unpacking
                        // to a buffer the full size of the file, but does not waste memory.
                        // The "using" will close the stream even if an exception occurs.
                        using (FileStream streamWriter = File.Create(fullZipToPath))
                        {
                            StreamUtils.Copy(zipStream, streamWriter, buffer);
                        }

                        // Counts only files actually written, so the final EntriesExtracted can be
                        // lower than EntriesTotal, which also includes directories and skipped
                        // entries.
                        entriesCount++;

                        OnExtractProgress(new ExtractProgressEventArgs
                        {
                            EntriesTotal = _zip.Count,
                            EntriesExtracted = entriesCount,
                            TotalBytesToTransfer = 0,
                            BytesTransferred = 0,
                            EventType = ZipProgressEventType.ExtractingAfterExtractEntry
                        });
                    }
                }

                OnExtractProgress(new ExtractProgressEventArgs
                {
                    EntriesTotal = _zip.Count,
                    EntriesExtracted = entriesCount,
                    TotalBytesToTransfer = 0,
                    BytesTransferred = 0,
                    EventType = ZipProgressEventType.ExtractingAfterExtractAll
                });
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                throw;
            }
            finally
            {
                if (_zip != null)
                {
                    // With IsStreamOwner set, Close also releases the stream underneath the
                    // archive.
                    _zip.IsStreamOwner = true;
                    _zip.Close();
                }
            }
        }

        public void Dispose()
        {
            // Writes out an update that an add operation left open.
            if (_isBeginUpdateStarted)
            {
                _zip.CommitUpdate();
            }

            _zip.Close();
            ((IDisposable)_zip)?.Dispose();
        }
    }
}
