/*
 * Resolves and creates cache folders beneath a configured root and deletes their contents.
 * Configure stores the root in a static field, so one call sets it for every instance in the
 * process. While the root is still empty, Path.Combine yields the relative path
 * "evdanor.CacheFiles", so folders land under the process's current directory. Every getter goes
 * through GetCacheFolder, which creates the cache folder and the kind folder along the way. The
 * clean-up methods reuse those getters, delete unlocked files through CleanFolder, and catch and
 * log their own exceptions instead of passing them on.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers;

/// <summary>
/// Builds folders as "&lt;root&gt;\evdanor.CacheFiles\&lt;kind&gt;[\&lt;subFolder&gt;]" and
/// creates each folder when it is requested.
/// </summary>
public class CacheFolder : ICacheFolder
{
    public CacheFolder(ILogger logger)
    {
        _log = logger ?? throw new System.Exception("ILogger not initialized!");
    }
    #region ICacheFolder

    /// <summary>
    /// Returns the instance itself so that calls can be chained, e.g.
    /// cacheFolder.Configure(root).GetCacheFolderForScans(). A null root makes the later
    /// Path.Combine calls throw ArgumentNullException.
    /// </summary>
    public ICacheFolder Configure(string rootPath)
    {
        _rootPath = rootPath;
        return this;
    }

    #endregion .. ICacheFolder ..

    #region Private Methods

    private static void CheckIfRootPathConfigured()
    {
        if (string.IsNullOrEmpty(_rootPath))
        {
            throw new ConfigurationErrorsException("The root path is empty or not configured!");
        }
    }

    #endregion .. Private Methods ..

    #region Public Methods

    public string GetCacheFolderForScans(string subFolder = null)
    {
        return GetCacheFolder(SUB_FOLDER_NAME_SCANS, subFolder);
    }

    public string GetCacheFolderForDocuments(string subFolder = null)
    {
        return GetCacheFolder(SUB_FOLDER_NAME_DOCUMENTS, subFolder);
    }
    
    public string GetCacheFolderForPreviews(string subFolder = null)
    {
        var pv = GetCacheFolder(SUB_FOLDER_NAME_PREVIEWS, subFolder);
        CreateDirIfNotExists(pv);
        return pv;
    }

    public string GetCacheFolderForThumbnails(string subFolder = null)
    {
        var tn = GetCacheFolder(SUB_FOLDER_NAME_THUMBNAILS, subFolder);
        CreateDirIfNotExists(tn);
        return tn;
    }
    
    public string GetCacheFolderForEmailAttachments(string subFolder = null)
    {
        var ema = GetCacheFolder(SUB_FOLDER_NAME_MAILATTACHMENTS, subFolder);
        CreateDirIfNotExists(ema);
        return ema;
    }
    
    /// <summary>
    /// A null subFolder gives "&lt;cache&gt;\&lt;kind&gt;"; otherwise the subfolder is appended,
    /// e.g. "&lt;cache&gt;\evdanor.Scans\42". Every getter therefore creates the folder as a side
    /// effect.
    /// </summary>
    private string GetCacheFolder(string subFolderName, string subFolder = null)
    {
        string cacheFolder = GetCacheFolder();
        string myFolder = subFolder == null ? Path.Combine(cacheFolder, subFolderName) : Path.Combine(cacheFolder, subFolderName, subFolder);
        CreateDirIfNotExists(myFolder);

        return myFolder;
    }
    
    /**
     * cleans cache folders
     */
    public void CleanUpCacheFolder(string deleteFilePattern)
    {
        // Empties the whole scans folder, except its subfolders. From the documents folder it
        // deletes only files whose full path starts with deleteFilePattern. This is a path prefix,
        // not a wildcard, so "<docs>\42_" matches "<docs>\42_a.pdf" while "*.pdf" matches nothing.
        _log.Info("CleanUpCacheFolder( '" + deleteFilePattern + "' )");
    
        try
        {
            var scansFolder = GetCacheFolderForScans();
            var scansDirInfo = new System.IO.DirectoryInfo(scansFolder);

            // The getters above have just created these folders, so the Exists checks normally
            // pass. Any exception, including one thrown by a getter, is logged and swallowed.
            if( scansDirInfo.Exists)
            {
                CleanFolder(scansDirInfo.FullName );
            }

            var docFolder = GetCacheFolderForDocuments(null);
            var docDirInfo = new System.IO.DirectoryInfo(docFolder);

            if( docDirInfo.Exists)
            {
                CleanFolder(docDirInfo.FullName, deleteFilePattern);
            }
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    public void CleanUpCacheFolderForScans(string subFolder, string deleteFilePattern)
    {
        // Empties the scan, preview and thumbnail folders for subFolder and deletes
        // prefix-matching files in the documents folder. It then removes the three subFolder
        // directories. With a null subFolder, the targets are the kind folders themselves.
        _log?.Info($"CleanUpCacheFolderForScans( '{subFolder}', '{deleteFilePattern}' )");

        try
        {
            var scansFolder = GetCacheFolderForScans(subFolder);
            var scansDirInfo = new System.IO.DirectoryInfo(scansFolder);

            if( scansDirInfo.Exists)
            {
                CleanFolder(scansDirInfo.FullName );
            }

            var docFolder = GetCacheFolderForDocuments(null);
            var docDirInfo = new System.IO.DirectoryInfo(docFolder);

            if( docDirInfo.Exists)
            {
                CleanFolder(docDirInfo.FullName, deleteFilePattern);
            }

            var previewInfo = GetCacheFolderForPreviews(subFolder);
            var previewDirInfo = new System.IO.DirectoryInfo(previewInfo);

            if( previewDirInfo.Exists)
            {
                CleanFolder(previewDirInfo.FullName);
            }

            var thumbnailInfo = GetCacheFolderForThumbnails(subFolder);
            var thumbnailDirInfo = new System.IO.DirectoryInfo(thumbnailInfo);

            if( thumbnailDirInfo.Exists)
            {
                CleanFolder(thumbnailDirInfo.FullName);
            }

            // try deleting the main folder
            if (scansDirInfo.Exists)
            {
                // Directory.Delete is non-recursive, so a folder that still holds a locked file or
                // a subfolder throws IOException. The catch then skips the remaining deletions.
                _log?.Info("delete directory: '" + scansDirInfo.FullName + "' ...");
                Directory.Delete(scansDirInfo.FullName);
            }

            if (previewDirInfo.Exists)
            {
                _log?.Info("delete directory: '" + previewDirInfo.FullName + "' ...");
                Directory.Delete(previewDirInfo.FullName);
            }

            if (thumbnailDirInfo.Exists)
            {
                _log?.Info("delete directory: '" + thumbnailDirInfo.FullName + "' ...");
                Directory.Delete(thumbnailDirInfo.FullName);
            }
        }
        catch (Exception e)
        {
            _log?.Exception(e);
        }
    }

    /// <summary>
    /// Checks only one level below the documents, scans and thumbnails folders, and uses _rootPath
    /// directly. Unlike the getters, it creates nothing and does not require those folders to
    /// exist.
    /// </summary>
    public void CleanEmptyCacheFolders()
    {
        _log?.Info("CleanEmptyCacheFolders()");

        // hard coded folders are fine here
        SearchAndDeleteEmptyFolders(Path.Combine(_rootPath, CACHE_FOLDER_NAME, SUB_FOLDER_NAME_DOCUMENTS));
        SearchAndDeleteEmptyFolders(Path.Combine(_rootPath, CACHE_FOLDER_NAME, SUB_FOLDER_NAME_SCANS));
        SearchAndDeleteEmptyFolders(Path.Combine(_rootPath, CACHE_FOLDER_NAME, SUB_FOLDER_NAME_THUMBNAILS));
    }

    #endregion .. Public Methods ..

    #region Private Methods

    private void SearchAndDeleteEmptyFolders(string path)
    {
        _log?.Info("SearchAndDeleteEmptyFolders( path: '" + path + "' )");

        try
        {
            if (!Directory.Exists(path))
            {
                return;
            }

            var subDirs = Directory.GetDirectories(path);
            foreach (var subDir in subDirs)
            {
                _log?.Verbose("searching in '" + subDir + "' ...");

                // Empty here means no files directly inside. A subfolder that holds only further
                // folders passes this test, but the non-recursive Directory.Delete then throws,
                // and the catch ends the loop for this path.
                if (!Directory.GetFiles(subDir).Any())
                {
                    _log?.Verbose("deleting '" + subDir + "' ...");
                    Directory.Delete(subDir);
                }
            }
        }
        catch (Exception e)
        {
            _log?.Exception(e);
        }
    }

    /// <summary>
    /// If the folder cannot be created, the failure is logged and reaches the caller as an
    /// exception instead of returning a path.
    /// </summary>
    private string GetCacheFolder()
    {
        string dir;
        try
        {
            dir = Path.Combine(_rootPath, CACHE_FOLDER_NAME);
            CreateDirIfNotExists(dir);
        }
        catch (Exception e)
        {
            _log.Exception(e);
            throw;
        }
        return dir;
    }
    
    /// <summary>
    /// Directory.CreateDirectory also creates missing parents, so a single call builds
    /// "&lt;root&gt;\evdanor.CacheFiles\evdanor.Scans\42" in full. Errors are logged and rethrown.
    /// </summary>
    private void CreateDirIfNotExists(string folder)
    {
        if( !Directory.Exists(folder))
        {
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception e)
            {
                _log.Exception(e);
                throw;
            }
        }
    }
    
    /// <summary>
    /// Deletes each top-level file that can be opened exclusively, and leaves subfolders and their
    /// files untouched. Locked files are logged and counted, not retried.
    /// </summary>
    private void CleanFolder(string dir)
    {
        _log.Info("CleanFolder( '" + dir + "' )");

        var deleteCounter = 0;
        var lockCounter = 0;

        var dirInfo = new System.IO.DirectoryInfo(dir);
        foreach (var file in dirInfo.GetFiles())
        {
            if (!IsFileLocked(file))
            {
                file.Delete();
                deleteCounter++;
            }
            else
            {
                _log.Error("File '" + file.Name + "' could not be deleted because it's in use");
                lockCounter++;
            }
        }

        _log.Debug($"Files deleted: {deleteCounter}");
        _log.Debug($"Files locked: {lockCounter}");
    }

    private void CleanFolder(string dir, string deleteFilePattern)
    {
        _log.Info($"CleanFolder( '{dir}', '{deleteFilePattern}' )");

        var deleteCounter = 0;
        var lockCounter = 0;

        var dirInfo = new System.IO.DirectoryInfo(dir);
        foreach (var file in dirInfo.GetFiles())
        {
            // string.StartsWith compares against the full path using the current culture, so the
            // pattern must begin with the folder path itself.
            if (file.FullName.StartsWith(deleteFilePattern))
            {
                if (!IsFileLocked(file))
                {
                    file.Delete();
                    deleteCounter++;
                }
                else
                {
                    _log.Error("File '" + file.Name + "' could not be deleted because it's in use");
                    lockCounter++;
                }
            }
        }

        _log.Debug($"Files deleted: {deleteCounter}");
        _log.Debug($"Files locked: {lockCounter}");
    }

    /// <summary>
    /// Opens the file for reading with FileShare.None. Any IOException counts as locked, including
    /// FileNotFoundException for a file removed since the listing. Other exceptions, such as
    /// UnauthorizedAccessException, are not caught here and reach the public method's handler.
    /// </summary>
    private bool IsFileLocked(FileInfo file)
    {
        FileStream stream = null;

        try
        {
            stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
        }
        catch (IOException e)
        {
            _log?.Exception(e);
            //the file is unavailable because it is:
            //still being written to
            //or being processed by another thread
            //or does not exist (has already been processed)
            return true;
        }
        finally
        {
            stream?.Close();
        }

        //file is not locked
        return false;
    }
    #endregion .. Private Methods ..
    
    /// <summary>
    /// The root is static, so all CacheFolder instances share it. It stays empty until Configure is
    /// called.
    /// </summary>
    private static string _rootPath = String.Empty;
    private ILogger _log;
    
    /// <summary>
    /// These are the folder names under the root. CACHE_FOLDER_NAME is the common parent, and each
    /// SUB_FOLDER_NAME_* holds one kind of cached file.
    /// </summary>
    private const string CACHE_FOLDER_NAME = "evdanor.CacheFiles";
    private const string SUB_FOLDER_NAME_SCANS = "evdanor.Scans";
    private const string SUB_FOLDER_NAME_DOCUMENTS = "evdanor.Documents";
    private const string SUB_FOLDER_NAME_PREVIEWS = "evdanor.Previews";
    private const string SUB_FOLDER_NAME_THUMBNAILS = "evdanor.Thumbnails";
    private const string SUB_FOLDER_NAME_MAILATTACHMENTS = "evdanor.MailAttachments";
}
