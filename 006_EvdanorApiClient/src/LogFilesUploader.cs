/*
 * Copies a log folder into a timestamped temp directory, zips it, uploads the zip through
 * IEvdanorApiClient, and then removes the temp copies and, if asked, the original folder.
 * UploadLogFilesAsync stores the cancellation token and HTTP credentials in fields that Zip and
 * UploadAsync read later. Those helpers therefore depend on that call having run first, and two
 * overlapping calls on one instance would overwrite each other's values. Problems that do not stop
 * the run are collected in ErrorMessages.
 */
using Evdanor.ApiClient.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.ApiClient;

public class LogFilesUploader : ILogFilesUploader
{
    private readonly ILogger _log;
    private readonly IZip _zip;
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly IFileWrapper _fileWrapper;
    private readonly IFileSystemHelper _fileSystemHelper;
    private readonly IEvdanorApiClient _evdanorApiClient;
    /// <summary>
    /// This field, and the two credential fields, are set on every UploadLogFilesAsync call.
    /// </summary>
    private CancellationToken _cancellationToken;
    /// <summary>
    /// Nothing here clears this list, so messages pile up across calls on the same instance.
    /// </summary>
    public List<string> ErrorMessages { get; } = new();
    private string _httpAuthUsername;
    private string _httpAuthPassword;

    public LogFilesUploader(
        ILogger logger,
        IZip zip,
        IDirectoryWrapper directoryWrapper,
        IFileWrapper fileWrapper,
        IFileSystemHelper fileSystemHelper,
        IEvdanorApiClient evdanorApiClient)
    {
        // Every dependency is required. A null one throws a plain Exception when the object is
        // built.
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _zip = zip ?? throw new Exception("IZip not initialized!");
        _directoryWrapper = directoryWrapper ?? throw new Exception("IDirectoryWrapper not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
        _fileSystemHelper = fileSystemHelper ?? throw new Exception("IFileSystemHelper not initialized!");
        _evdanorApiClient = evdanorApiClient ?? throw new Exception("IEvdanorApiClient not initialized!");
    }

    public async Task<bool> UploadLogFilesAsync(string path, string identifier, bool deleteFilesAfterUpload, CancellationToken cancellationToken, string httpAuthUsername, string httpAuthPassword)
    {
        _log.Info($"UploadLogFilesAsync( path: '{path}', identifier: '{identifier}' )");

        // These values must be stored before Zip and UploadAsync run, because both helpers read
        // them from the fields.
        _cancellationToken = cancellationToken;
        _httpAuthUsername = httpAuthUsername;
        _httpAuthPassword = httpAuthPassword;

        try
        {
            // create unique name
            var backupDirName = CreateUniqueName(identifier);
            // The backup folder and the zip share one base name in the system temp folder. For
            // identifier "A" they are "sb.IC.LogFiles_A_<timestamp>" and the same name plus
            // ".zip". Two calls with the same identifier in the same second get the same names.
            var backupDir = CreatePathInTemp(backupDirName);
            var zipFileName = CreatePathInTemp(backupDirName + ".zip");

            // backup log files dir
            if (!BackupLogFilesDir(path, backupDir))
            {
                // The method stops here before zipping. Any partly copied backupDir is not removed
                // on this path.
                ErrorMessages.Add("failed to backup LogFiles dir (backupDir: '" + backupDir + "')");
                return false;
            }

            // zip backup dir
            Zip(zipFileName, backupDir);

            // upload
            var ret = await UploadAsync(zipFileName);

            // A failed zip deletion is recorded but does not change the result, which comes from
            // the upload alone.
            if(!DeleteFile(zipFileName))
            {
                ErrorMessages.Add("failed to delete zip file (zipFile: '" + zipFileName + "')");
            }

            DeletePath(backupDir);

            // delete log files
            if (deleteFilesAfterUpload)
                DeletePath(path);

            return ret;
        }
        catch (Exception e)
        {
            // An exception from Zip, or from anything else not caught inside a helper, ends the
            // run here. Temp files made so far are left in place.
            _log.Exception(e);
            return false;
        }
    }

    private bool BackupLogFilesDir(string path, string tempPath)
    {
        return _fileSystemHelper.TryCopyFolder(path, tempPath);
    }

    private string CreateUniqueName(string identifier)
    {
        // The local time is stamped to the second, which is the only thing that keeps names apart
        // between calls.
        return $"sb.IC.LogFiles_{identifier}_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}";
    }

    private string CreatePathInTemp(string path)
    {
        return System.IO.Path.Combine(System.IO.Path.GetTempPath(), path);
    }

    private void Zip(string zipFile, string path)
    {
        _log.Info($"Zip( zipFile: '{zipFile}', path: '{path}' )");

        // Init is called before AddDirectory and Dispose after it, so the archive is set up with
        // the stored cancellation token. If the backup folder is missing, the archive is still
        // created and disposed with nothing added.
        _zip.Init(zipFile, _cancellationToken);

        if (_directoryWrapper.Exists(path))
        {
            // The second argument is the parent of the backup folder, which is the temp folder.
            var serialsDirectory = System.IO.Path.GetDirectoryName(path);
            _zip.AddDirectory(path, serialsDirectory);
        }

        _zip.Dispose();
    }

    private async Task<bool> UploadAsync(string uploadFile)
    {
        _log.Info($"UploadAsync( uploadFile: {uploadFile} )");
        try
        {
            // An exception from the client is logged and turned into false, so UploadLogFilesAsync
            // never sees it.
            return await _evdanorApiClient.UploadLogFilesAsync(uploadFile, _cancellationToken, _httpAuthUsername, _httpAuthPassword);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }

        return false;
    }

    private void DeletePath(string path)
    {
        _log.Info($"DeleteLogFiles( path: '{path}' )");
        try
        {
            // The folder is deleted recursively. A failure is only logged and is not added to
            // ErrorMessages.
            _directoryWrapper.Delete(path, true);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    private bool DeleteFile(string uploadFile)
    {
        _log.Info($"DeleteUploadedFile()");
        try
        {
            // True means only that Delete did not throw.
            _fileWrapper.Delete(uploadFile);
            return true;
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }

        return false;
    }
}
