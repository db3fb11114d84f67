/*
 * Provides the ScanInput folder under a configurable root, creating it and any requested subfolder
 * on demand, and empties it of files. The root is held in a static field, so Configure on any
 * instance sets it for all instances and has to run before folders are requested. Folder lookups
 * create missing directories and rethrow creation errors after logging them, while the cleanup
 * logs and swallows its errors.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using System.IO;

namespace Evdanor.Helper.Helpers
{
    public class ScanSourceFolder : IScanSourceFolder
    {
        private ILogger _log;
        
        private const string EXTERNAL_FOLDER_NAME = "ScanInput";

        /// <summary>
        /// Static, so shared across every instance in the process; the last Configure call wins.
        /// </summary>
        private static string _rootPath = string.Empty;

        public ScanSourceFolder(ILogger logger)
        {
            _log = logger ?? throw new Exception($"ILogger not initialized!");
        }

        /// <summary>
        /// Returns the same instance so configuration can be chained onto construction.
        /// </summary>
        public IScanSourceFolder Configure(string rootPath)
        {
            _rootPath = rootPath;
            return this;
        }

        public string GetSourceFolderForScanInput(string? subFolder = null)
        {
            // With root D:\data, no subFolder gives D:\data\ScanInput and subFolder "A" gives
            // D:\data\ScanInput\A; both paths are created if missing.
            var dir = subFolder == null ? GetSourceFolder() : GetSourceSubFolder(subFolder);
            CreateDirIfNotExists(dir);
            return dir;
        }

        /// <summary>
        /// Deletes all fiels from the ScanInput folder
        /// </summary>
        /// <param name="deleteFilePattern">the file pattern, only written to the log</param>
        public void CleanUpScanInputFolder(string deleteFilePattern)
        {
            _log.Info($"CleanUpScanInputFolder( '{deleteFilePattern}' )");

            try
            {
                var scanInputFolder = new DirectoryInfo(GetSourceFolderForScanInput());

                if (scanInputFolder.Exists)
                {
                    // Only files directly inside ScanInput are removed; subfolders and their
                    // contents stay.
                    CleanFolder(scanInputFolder.FullName);
                }
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }
        }

        private string GetSourceFolder()
        {
            try
            {
                var sourceFolder = Path.Combine(_rootPath, EXTERNAL_FOLDER_NAME);
                CreateDirIfNotExists(sourceFolder);
                return sourceFolder;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                throw;
            }
        }

        private string GetSourceSubFolder(string subFolderName, string subFolder = null)
        {
            var sourceFolderName = GetSourceFolder();

            var sourceSubFolderName = subFolder == null ?
                Path.Combine(sourceFolderName, subFolderName) :
                Path.Combine(sourceFolderName, subFolderName, subFolder);

            CreateDirIfNotExists(sourceSubFolderName);

            return sourceSubFolderName;
        }

        private void CreateDirIfNotExists(string folder)
        {
            if (!Directory.Exists(folder))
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

        private void CleanFolder(string dir)
        {
            _log.Info($"CleanFolder( '{dir}' )");

            int filesDeleted = 0;
            int filesLocked = 0;

            DirectoryInfo di = new DirectoryInfo(dir);
            foreach (FileInfo file in di.GetFiles())
            {
                // Locked files are skipped and counted instead of stopping the loop; other errors
                // from the lock check or Delete leave the loop and reach the caller's catch, so
                // the remaining files stay in place.
                if (!IsFileLocked(file))
                {
                    file.Delete();
                    filesDeleted++;
                }
                else
                {
                    _log.Error($"File '{file.Name}' could not be deleted because it's in use");
                    filesLocked++;
                }
            }

            _log.Debug($"Files deleted: {filesDeleted}");
            _log.Debug($"Files locked: {filesLocked}");
        }

        bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                // Opening for read with FileShare.None throws an IOException while another handle
                // holds the file, which is taken as locked; a successful open is closed at once in
                // finally.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException ex)
            {
                _log?.Exception(ex);

                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return false;
        }
    }
}
