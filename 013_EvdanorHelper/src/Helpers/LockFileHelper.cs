/*
 * Creates, checks and removes marker files named after an application inside LockFilePath. Each
 * public method builds the file name with GetLockFileName, works through the file wrapper, and
 * turns any exception into a logged false. LockFilePath must be set before use, because while it
 * is null Path.Combine throws and every method returns false.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using System;
using System.IO;

namespace Evdanor.Helper.Helpers
{
    public class LockFileHelper : ILockFileHelper
    {
        public string? LockFilePath { get; set; }

        private readonly ILogger _log;
        private readonly IFileWrapper _fileWrapper;

        private const string DEFAULT_LOCK_FILE_NAME = "lockfile.lock";

        public LockFileHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _fileWrapper = new FileWrapper();
        }

        public LockFileHelper(ILogger logger, IFileWrapper fileWrapper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
        }

        /// <summary>
        /// A false result can also mean the check failed with an exception.
        /// </summary>
        public bool LockFileExists(string? applicationName = null)
        {
            _log.Info($"{nameof(LockFileExists)}( applicationName: '{applicationName}' )");

            try
            {
                var lockFileName = GetLockFileName(applicationName);

                return _fileWrapper.Exists(lockFileName);
            }
            catch (Exception ex)
            {
                _log.Exception(ex);

                return false;
            }
        }

        /// <summary>
        /// An existing lock file is deleted and created again; the result comes from a fresh
        /// existence check, not from the create call.
        /// </summary>
        public bool CreateLockFile(string? applicationName = null)
        {
            _log.Info($"{nameof(CreateLockFile)}( applicationName: '{applicationName}' )");

            try
            {
                var lockFileName = GetLockFileName(applicationName);

                if (_fileWrapper.Exists(lockFileName))
                {
                    _log.Warn($"lock file already exists: '{lockFileName}' - deleting ...");

                    _fileWrapper.Delete(lockFileName);
                }

                _fileWrapper.Create(lockFileName);

                return _fileWrapper.Exists(lockFileName);
            }
            catch (Exception ex)
            {
                _log.Exception(ex);

                return false;
            }
        }

        /// <summary>
        /// Returns false when there was nothing to delete; otherwise it returns true only if the
        /// file is gone afterwards.
        /// </summary>
        public bool DeleteLockFile(string? applicationName = null)
        {
            _log.Info($"{nameof(DeleteLockFile)}( applicationName: '{applicationName}' )");

            try
            {
                var lockFileName = GetLockFileName(applicationName);

                if (!_fileWrapper.Exists(lockFileName))
                {
                    _log.Warn($"lock file did not exist: '{lockFileName}'");

                    return false;
                }

                _fileWrapper.Delete(lockFileName);

                return !_fileWrapper.Exists(lockFileName);
            }
            catch (Exception ex)
            {
                _log.Exception(ex);

                return false;
            }
        }

        /// <summary>
        /// Null gives lockfile.lock, and any other name gets .lock appended, so "App" becomes
        /// App.lock inside LockFilePath.
        /// </summary>
        private string GetLockFileName(string? applicationName = null)
        {
            if (applicationName == null)
            {
                applicationName = DEFAULT_LOCK_FILE_NAME;
            }
            else
            {
                applicationName += ".lock";
            }

            return Path.Combine(LockFilePath, applicationName);
        }
    }
}
