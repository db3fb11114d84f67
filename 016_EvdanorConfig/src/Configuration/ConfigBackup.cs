/*
 * Keeps a timed copy of one configuration file and can copy it back over the original. A caller
 * constructs ConfigBackup with a logger and either default or supplied file wrappers. It must then
 * call Init with the source file, backup folder, backup file name and interval text before any
 * other method, because Init creates the backup file object they all read. CreateBackupIfNeeded
 * asks IsBackupObsolete whether the interval has run out and only then runs Backup. Restore,
 * Delete, CheckBackupExists and Backup catch exceptions, log them through ILogger and return
 * false.
 */
using System;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Config.Interfaces;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Wrapper;

namespace Evdanor.Config.Configuration
{
    public class ConfigBackup : IConfigBackup
    {
        #region Properties

        private readonly ILogger _log;
        private readonly IFileWrapper _fileWrapper;
        private readonly IFileInfoWrapper _fileInfoWrapper;
        private readonly IDirectoryWrapper _directoryWrapper;

        /// <summary>
        /// Parsed interval; it stays TimeSpan.Zero until a non-empty text is assigned through
        /// BackupCreationTimeSpan.
        /// </summary>
        private TimeSpan _backupCreationTimeSpan;

        /// <summary>
        /// Wie lange soll es eine Backupdatei geben, bis eine neue Erzeugt wird.
        /// </summary>
        private string _sBackupCreationTimeSpan;
        /// <summary>
        /// Setting the text also parses it; a null or empty value is stored but leaves the
        /// previously parsed TimeSpan unchanged.
        /// </summary>
        private string BackupCreationTimeSpan
        {
            get => _sBackupCreationTimeSpan;
            set 
            {
                _sBackupCreationTimeSpan = value;
                if (!string.IsNullOrEmpty(_sBackupCreationTimeSpan))
                {
                    _backupCreationTimeSpan = DateTimeHelper.ConvertToTimeSpan(_sBackupCreationTimeSpan);
                }
            }
        }

        /// <summary>
        /// Die zu sichernde Datei (Konfigurationsdatei)
        /// </summary>
        private string _sourceBackupFile;

        /// <summary>
        /// Der Pfad für die Sicherung; wird automatisch erzeugt
        /// </summary>
        private string _backupPath;

        /// <summary>
        /// Die anzulegende Backupdatei
        /// </summary>
        private IFileInfoWrapper _backupFile;

        #endregion

        #region Constructors

        public ConfigBackup(ILogger logger)
        {
            // Creates default FileWrapper, FileInfoWrapper and DirectoryWrapper instances itself,
            // so only the logger has to be supplied.
            _log               = logger ?? throw new ArgumentNullException(nameof(logger));

            _fileWrapper       = new FileWrapper();
            _fileInfoWrapper   = new FileInfoWrapper();
            _directoryWrapper  = new DirectoryWrapper();
        }

        public ConfigBackup(ILogger logger, IFileWrapper fileWrapper, IFileInfoWrapper fileInfoWrapper, IDirectoryWrapper directoryWrapper)
        {
            // Every dependency is required; a null argument throws ArgumentNullException naming
            // that parameter.
            _log                = logger ?? throw new ArgumentNullException(nameof(logger));
            _fileWrapper        = fileWrapper ?? throw new ArgumentNullException(nameof(fileWrapper));
            _fileInfoWrapper    = fileInfoWrapper ?? throw new ArgumentNullException(nameof(fileInfoWrapper));
            _directoryWrapper   = directoryWrapper ?? throw new ArgumentNullException(nameof(directoryWrapper));
        }
        #endregion

        #region Public methods

        public void Init(string sourceFile, string backupPath, string backupFileName, string backupCreationTimeSpan)
        {
            _sourceBackupFile   = sourceFile;
            _backupPath         = backupPath;
            // Goes through the property setter so the interval text is parsed right here.
            BackupCreationTimeSpan = backupCreationTimeSpan;

            try
            {
                // No separator is inserted between the two parts, so backupPath needs a trailing
                // one: C:\Backup\ plus app.config gives C:\Backup\app.config, while C:\Backup
                // would give C:\Backupapp.config.
                _backupFile = _fileInfoWrapper.Construct(_backupPath + backupFileName);
            }
            catch (Exception ex)
            {
                // If Construct throws, the error is only logged and _backupFile keeps its earlier
                // value, which is null before the first successful Init.
                _log?.Exception(ex);
            }
        }

        /// <summary>
        /// Sichert eine Datei (Sicherungsdatei)
        /// </summary>
        public bool CreateBackupIfNeeded()
        {
            bool result = false;

            // A null or empty interval text switches automatic backups off; this check reads the
            // text, not the parsed TimeSpan.
            if (string.IsNullOrEmpty(BackupCreationTimeSpan))
            {
                _log?.Warn("No backup creation time specified (BackupCreationTimeSpan) - skipping ...");
                return false;
            }

            if (IsBackupObsolete())
            {
                result = Backup();
            }
            return result;
        }

        /// <summary>
        /// Stellt die konfigurierte Konfiguration aus der Sicherungsdatei wieder her.
        /// </summary>
        public bool Restore()
        {
            _log?.Info($"{nameof(Backup)}()");

            try
            {
                // Without a backup nothing is touched, so the current source file stays in place.
                if (!_fileWrapper.Exists(_backupFile.FullName))
                {
                    _log?.Warn("No backup file found - skipping restore ...");
                    return false;
                }

                // The source file is deleted before copying; if Copy then throws, the catch logs
                // it and returns false with the source already removed.
                if (_fileWrapper.Exists(_sourceBackupFile))
                {
                    _fileWrapper.Delete(_sourceBackupFile);
                }
                _fileWrapper.Copy(_backupFile.FullName, _sourceBackupFile);
            }
            catch (Exception ex)
            {
                _log?.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Löscht die angegebene Datei unter Angabe des Dateinamens inkl. Pfad
        /// </summary>
        /// <param name="file">Absoulter Dateiname / Backup-Datei mit Pfad</param>
        /// <returns>True bei Erfolg, False bei Fehler</returns>
        public bool Delete(string file)
        {
            try
            {
                // A missing file is not an error: the method returns true without deleting
                // anything.
                if (_fileWrapper.Exists(file))
                {
                    _fileWrapper.Delete(file);
                }
                return true;
            }
            catch (Exception ex)
            {
                _log?.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Überpüft, ob eine Backupdatei vorhanden ist.
        /// </summary>
        public bool CheckBackupExists()
        {
            bool result;
            try
            {
                result = _backupFile.Exists;
            }
            catch (Exception ex)
            {
                _log?.Exception(ex);
                return false;
            }
            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Erstellt eine Sicherungsdatei der Konfigurationsdatei.
        /// </summary>
        private bool Backup()
        {
            _log?.Info($"{nameof(Backup)}()");

            try
            {
                // Removes any earlier backup first so Copy writes a new file at the same path;
                // Delete handles its own errors and its result is ignored here.
                Delete(_backupFile.FullName);

                // Creates the backup folder on first use.
                if(!_directoryWrapper.Exists(_backupPath))
                    _directoryWrapper.CreateDirectory(_backupPath);

                _fileWrapper.Copy(_sourceBackupFile, _backupFile.FullName);
                // Stamping creation, access and write time with the current time makes
                // IsBackupObsolete measure the next interval from this copy.
                _fileWrapper.SetCreationTime(_backupFile.FullName, DateTime.Now);
                _fileWrapper.SetLastAccessTime(_backupFile.FullName, DateTime.Now);
                _fileWrapper.SetLastWriteTime(_backupFile.FullName, DateTime.Now);
            }
            catch (Exception ex)
            {
                _log?.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Überpüft ob die Gültigkeit der Backupdatei abgelaufen ist und diese mittels der angegebenen
        /// Zeitspanne erneut erstellt werden muss.
        /// </summary>
        private bool IsBackupObsolete()
        {
            // With no backup file the result is true straight away, so the first check leads to a
            // Backup call.
            bool result                 = !_backupFile.Exists;
            var lastWriteTime           = _backupFile.LastWriteTime;

            if (_backupFile.Exists)
            {
                //Automatische Sicherung alle x (Stunden, Tage, Wochen) erstellen
                if (lastWriteTime.Ticks + _backupCreationTimeSpan.Ticks < DateTime.Now.Ticks)
                {
                    result = true;
                }
            }

            return result;
        }
        #endregion
    }
}
