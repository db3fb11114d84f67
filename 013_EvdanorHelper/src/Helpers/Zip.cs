/*
 * Exposes zip operations through IZip by forwarding each call to an inner SharpZipLib object that
 * Init creates. Init must run before the compression level setter, AddFile, AddDirectory,
 * ExtractToDirectory and Dispose, since all of them use that inner object. Extraction progress
 * from the inner object is raised again as this class's ExtractProgress event.
 */
using System;
using System.Threading;
using Evdanor.Helper.Components.Zip;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.EventArgs;
using Evdanor.Models.Enums;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Helpers;

public class Zip : IZip
{
    private readonly ILogger _log;
    private readonly IFileWrapper _fileWrapper;

    private string _zipFileName;
    private IZip _zipImplementation;
    private ZipCompressionLevel _zipCompressionLevel;


    public CancellationToken CancellationToken { get; set; }

    /// <summary>
    /// Set this after Init: the setter forwards to the inner object, and a later Init builds a new
    /// one without reapplying the stored level.
    /// </summary>
    public ZipCompressionLevel ZipCompressionLevel
    {
        get => _zipCompressionLevel;
        set
        {
            _zipCompressionLevel = value;
            _zipImplementation.ZipCompressionLevel = _zipCompressionLevel;
        }
    }

    public event EventHandler<ExtractProgressEventArgs> ExtractProgress;

    // for compatibility
    public Zip(CancellationToken cancellationToken)
    {
        // Only the token is set; the logger and file wrapper keep their default null.
        CancellationToken = cancellationToken;
    }

    /// <summary>
    /// A two-argument call binds here rather than to the overload with an optional token. A new
    /// CancellationToken() is never cancelled.
    /// </summary>
    public Zip(ILogger logger, IFileWrapper fileWrapper)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
        CancellationToken = new CancellationToken();
    }

    public Zip(ILogger logger, IFileWrapper fileWrapper, CancellationToken cancellationToken = new CancellationToken())
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
        CancellationToken = cancellationToken;
    }

    /// <summary>
    /// Replaces any previous inner object and opens it for the given file with the current token.
    /// </summary>
    public void Init(string zipFile)
    {
        _zipFileName = zipFile;
        _zipImplementation = new SharpZipLib(_log, _fileWrapper, _zipFileName, CancellationToken);
        _zipImplementation.Init(_zipFileName, CancellationToken);
    }

    /// <summary>
    /// Works like Init(string), but stores the given token first so both the inner object and later
    /// calls use it.
    /// </summary>
    public void Init(string zipFile, CancellationToken cancellationToken)
    {
        _zipFileName = zipFile;
        CancellationToken = cancellationToken;
        _zipImplementation = new SharpZipLib(_log, _fileWrapper, _zipFileName, CancellationToken);
        _zipImplementation.Init(_zipFileName, CancellationToken);
    }

    public void AddFile(string file, string entryName = null)
    {
        _zipImplementation.AddFile(file, entryName);
    }

    public void AddDirectory(string dir, string entryName = null)
    {
        _zipImplementation.AddDirectory(dir, entryName);
    }

    public void ExtractToDirectory(string extractPath)
    {
        // The handler is attached only around this call and is removed once the extraction
        // returns.
        _zipImplementation.ExtractProgress += ZipImplementationOnExtractProgress;
        _zipImplementation.ExtractToDirectory(extractPath);
        _zipImplementation.ExtractProgress -= ZipImplementationOnExtractProgress;
    }

    private void ZipImplementationOnExtractProgress(object sender, ExtractProgressEventArgs e)
    {
        // The inner object's sender is passed through unchanged; with no subscribers, nothing is
        // raised.
        ExtractProgress?.Invoke(sender, e);
    }

    /// <summary>
    /// Releases the inner object; valid only after Init.
    /// </summary>
    public void Dispose()
    {
        _zipImplementation.Dispose();
    }
}
