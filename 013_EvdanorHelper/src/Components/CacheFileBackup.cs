/*
 * Copies single files into a per-subfolder backup directory under a fixed main backup path, and
 * removes such subfolders again. Both public methods get the target folder from GetBackupFolder,
 * which joins the main path with the optional subfolder. The copy path creates that folder on
 * demand; the delete path does not. Both public methods log failures and report them as false
 * rather than throwing, so callers must check the return value.
 */
using Evdanor.Logging.Interfaces;
using System.IO;

using Evdanor.Models.Interfaces.Wrapper;


namespace Evdanor.Helper.Components
{
    public class CacheFileBackup
    {
        private readonly string _mainBackupDir;
        private readonly ILogger _log;
        private readonly IFileWrapper _fileWrapper;
        private readonly IDirectoryWrapper _directoryWrapper;

        /// <summary>
        /// The three collaborators must be non-null. The main backup path is stored without a check
        /// and is joined into every target folder.
        /// </summary>
        public CacheFileBackup(string mainBackupDir, ILogger logger, IFileWrapper fileWrapper, IDirectoryWrapper directoryWrapper)
        {
            _log = logger ?? throw new System.Exception("ILogger not initialized!");
            _fileWrapper = fileWrapper ?? throw new System.Exception("IFileWrapper not initialized!");
            _directoryWrapper = directoryWrapper ?? throw new System.Exception("IDirectoryWrapper not initialized!");
            _mainBackupDir = mainBackupDir;    
        }

        /// <summary>
        /// copies the specified file to the backup folder sub folder
        /// </summary>
        /// <param name="subFolder">sub folder name</param>
        public bool BackupCacheFile(string subFolder, string backupFile)
        {
            var result = true;
            try
            {
                var fileName = Path.GetFileName(backupFile);
                // Only the source's file name is kept. For main path C:\B, subfolder x and source
                // D:\data\c.bin, the target is C:\B\x\c.bin, and the folder is created here if it
                // is missing.
                var destBackupFile = Path.Combine(GetBackupFolder(true, subFolder), fileName);
                // A previous backup with the same name is removed first, so the copy below does
                // not meet an existing target.
                if (_fileWrapper.Exists(destBackupFile))
                {
                    _log.Warn("backupFile already exists - deleting ...");
                    _fileWrapper.Delete(destBackupFile);
                }
                _fileWrapper.Copy(backupFile, destBackupFile);
            }
            catch (System.Exception ex)
            {
                _log.Exception(ex);
                result = false;
            }
            return result;

        }

        /// <summary>
        /// Removes a subfolder's backups: files first, then the folder itself, so the folder is
        /// empty when it is deleted. Nested subfolders are not touched. A missing folder only logs
        /// a warning and still returns true.
        /// </summary>
        public bool DeleteCacheFileBackups(string subFolder)
        {
            _log.Info("DeleteCacheFileBackups()");

            var result = true;
            try
            {
                // Passing false avoids creating a folder only to delete it again.
                var backupFolder = GetBackupFolder(false, subFolder);
                if (_directoryWrapper.Exists(backupFolder))
                {
                    _log.Debug($"deleting backupFolder '{backupFolder}' ...");
                    // delete all files in folder
                    foreach (var destBackupFile in Directory.EnumerateFiles(backupFolder))
                    {
                        _fileWrapper.Delete(destBackupFile);
                    }
                    // delete folder
                    _directoryWrapper.Delete(backupFolder);
                    _log.Debug("backupFolder deleted");
                }
                else
                {
                    _log.Warn("backupFolder does not exist");
                }
            }
            catch (System.Exception ex)
            {
                _log.Exception(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A null subFolder yields the main path itself. A folder that already exists is left as it
        /// is.
        /// </summary>
        private string GetBackupFolder(bool createIfNotExists, string subFolder = null)
        {
            var result = _mainBackupDir;
            result = subFolder == null ? result : Path.Combine(result, subFolder);
            if (createIfNotExists && !_directoryWrapper.Exists(result))
            {
                _directoryWrapper.CreateDirectory(result);
            }
            return result;
        }
    }
}
