/*
 * Manages the XML texts file the app uses for the table of contents: exporting it to a path the
 * user chooses, importing a dropped file, and committing or discarding that import. Imports are
 * staged. The dropped file is copied to a '.imported' sibling of the current file, and the current
 * file is backed up once to a '.restore' sibling. SaveSettings then replaces the current file with
 * the staged one and calls InitTocFile, while DiscardSettings deletes both siblings. Leftover
 * siblings are removed when the view model is constructed, and setting DroppedFile or SaveAsFile
 * starts the import or export directly from the binding.
 */
using Microsoft.Win32;
using Evdanor.IndexCreator.Models.Enums;
using Evdanor.Models;
using Evdanor.Models.Annotations;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.IndexCreator.Interfaces;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Evdanor.Logging.Interfaces;
using ToastNotifications;
using Application = System.Windows.Application;
using Evdanor.Helper.Wrapper;

namespace Evdanor.IndexCreator.ViewModels
{
    public class SettingsTocViewModel : INotifyPropertyChanged
    {
        #region Constants
        /// <summary>
        /// Filter strings use the dialog format of label|pattern pairs. The view reads them through
        /// SaveAsDialogFilter, SaveAsDialogFileName and DropZoneFilter.
        /// </summary>
        private const string SAVE_DIALOG_FILTER = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
        private const string SAVE_DIALOG_FILENAME = "evdanor.IndexCREATOR-Texte.xml";

        private const string DROPZONE_FILTER = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
        #endregion
        #region Dependencies
        private ILogger _log;
        private IApp _app;
        private IFileWrapper _fileWrapper;
        #endregion
        #region Fields
        private string _saveAsFile;
        private string _droppedFile;
        /// <summary>
        /// Each notifier field keeps the last notification of its kind, so the next one of that
        /// kind can dispose it first.
        /// </summary>
        private Notifier _successNotification;
        private Notifier _errorNotification;
        #endregion
        #region Bindings
        public string SaveAsFile
        {
            get => _saveAsFile;
            set
            {
                _saveAsFile = value;
                // The export runs before the notification is raised; a null value returns early
                // without copying.
                ExportDraggedFile(SaveAsFile);
                OnPropertyChanged();
            }
        }
        public string DroppedFile
        {
            get => _droppedFile;
            set
            {
                _droppedFile = value;
                // The import happens as soon as a path is bound; a null value returns early.
                ImportDroppedFile(DroppedFile);
                OnPropertyChanged();
            }
        }

        public string SaveAsDialogFilter { get; } = SAVE_DIALOG_FILTER;
        public string SaveAsDialogFileName { get; } = SAVE_DIALOG_FILENAME;

        public string DropZoneFilter { get; } = DROPZONE_FILTER;


        #endregion
        #region Constructor
        public SettingsTocViewModel()
        {
            InitDependencies();
            Init();
        }
        public SettingsTocViewModel(IApp app, ILogger logger, IFileWrapper fileWrapper)
        {
            _app = app ?? throw new Exception("IApp not initialized!");
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");

            Init();
        }

        private void Init()
        {
            // Removes '.imported' and '.restore' files left over from a previous instance, so a
            // new import starts from the live file.
            CleanImportAndRestoreFiles();
        }

        private void InitDependencies()
        {
            _app = (App)Application.Current;
            _log = _app.Logger;

            _fileWrapper = new FileWrapper();
        }
        #endregion
        #region Methods
        public string GetCurrentTextsConfig()
        {
            return _app.GetTocFileName();
        }
        private string GetImportedTextsConfigFileName()
        {
            // For a current file named texts.xml, this yields texts.xml.imported in the same
            // location.
            return GetCurrentTextsConfig() + ".imported";
        }
        private string GetRestoreTextsConfigFileName()
        {
            return GetCurrentTextsConfig() + ".restore";
        }
        private void CleanImportAndRestoreFiles()
        {
            _log.Info($"{nameof(CleanImportAndRestoreFiles)}()");

            string restoreFile = GetRestoreTextsConfigFileName();
            if (_fileWrapper.Exists(restoreFile))
            {
                _fileWrapper.Delete(restoreFile);
            }

            string importFile = GetImportedTextsConfigFileName();
            if (_fileWrapper.Exists(importFile))
            {
                _fileWrapper.Delete(importFile);
            }
        }
        /// <summary>
        /// Stages the file for a later commit and leaves the current config file untouched.
        /// </summary>
        private void ImportDroppedFile(string file)
        {
            _log.Info($"{nameof(ImportDroppedFile)}( file: '{file}' )");

            if (file == null) { return; }

            try
            {
                string currentConfigFile = GetCurrentTextsConfig();
                string restoreConfigFile = GetRestoreTextsConfigFileName();
                // The backup is made only if none exists yet. After two imports, the '.restore'
                // file therefore still holds the config from before the first import.
                if (_fileWrapper.Exists(currentConfigFile) && !_fileWrapper.Exists(restoreConfigFile))
                {
                    _fileWrapper.Copy(currentConfigFile, restoreConfigFile);
                }
                string importedConfigFile = GetImportedTextsConfigFileName();
                // A previous import is replaced, so only the most recently dropped file stays
                // staged.
                if (_fileWrapper.Exists(importedConfigFile))
                {
                    _fileWrapper.Delete(importedConfigFile);
                }
                _fileWrapper.Copy(file, importedConfigFile);
                // On success a fixed message says the change takes effect on save; any failure is
                // logged and shown as an error notification instead.
                NotifySuccess("Datei importiert. Änderungen werden nach 'Speichern' wirksam.");
            }
            catch (Exception e)
            {
                _log.Exception(e);
                NotifyError($"Fehler: {e.Message}");
            }
        }

        /// <summary>
        /// Copies the current texts file to the chosen path. Errors are only logged, and the user
        /// gets no notification.
        /// </summary>
        private void ExportDraggedFile(string file)
        {
            _log.Info($"{nameof(ExportDraggedFile)}( file: '{file}' )");

            if (file == null) { return; }

            try
            {
                string currentConfigFile = GetCurrentTextsConfig();
                // Copy does not overwrite, so a file the user chose to replace is deleted first.
                if (_fileWrapper.Exists(file))
                {
                    _fileWrapper.Delete(file);
                }
                _fileWrapper.Copy(currentConfigFile, file);
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        /// <summary>
        /// Commits a staged import if one exists. Without one, the current file stays as it is and
        /// only the backup is removed.
        /// </summary>
        public void SaveSettings()
        {
            _log.Info($"{nameof(SaveSettings)}()");

            try
            {
                // Ordering: the backup is dropped; an import replaces the current file, which
                // otherwise stays; InitTocFile runs afterwards.
                string restoreConfigFile = GetRestoreTextsConfigFileName();
                if (_fileWrapper.Exists(restoreConfigFile))
                {
                    _fileWrapper.Delete(restoreConfigFile);
                }
                string currentConfigFile = GetCurrentTextsConfig();
                string importedConfigFile = GetImportedTextsConfigFileName();
                if (_fileWrapper.Exists(importedConfigFile))
                {
                    // Move needs the target to be absent, which the delete ensures.
                    if (_fileWrapper.Exists(currentConfigFile))
                    {
                        _fileWrapper.Delete(currentConfigFile);
                    }
                    _fileWrapper.Move(importedConfigFile, currentConfigFile);
                }

                // Called whether or not an import was committed.
                _app.InitTocFile();
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        /// <summary>
        /// Drops the staged import and the backup and leaves the current file as it is. If deleting
        /// the first file throws, the second delete is skipped and the exception is logged.
        /// </summary>
        public void DiscardSettings()
        {
            _log.Info($"{nameof(DiscardSettings)}()");

            try
            {
                string importedConfigFile = GetImportedTextsConfigFileName();
                _fileWrapper.Delete(importedConfigFile);
            
                string restoreConfigFile = GetRestoreTextsConfigFileName();
                _fileWrapper.Delete(restoreConfigFile);
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }
        #endregion

        #region Notificiations

        private void NotifySuccess(string message)
        {
            // Disposing the previous notifier first means this view model keeps at most one
            // success notification alive.
            _successNotification?.Dispose();
            _successNotification = _app.Notifier.Show(NotificationType.Success, message, 50, 230, 3); 
        }
        private void NotifyError(string message)
        {
            // Works the same way as NotifySuccess, using a separate field so that error and
            // success notifications don't dispose each other.
            _errorNotification?.Dispose();
            _errorNotification = _app.Notifier.Show(NotificationType.Error, message, 50, 230, 3);
        }
        #endregion
        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }

}
