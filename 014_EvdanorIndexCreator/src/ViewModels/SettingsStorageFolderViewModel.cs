/*
 * Edits the folder where PDFs are stored and checks on every change that the folder can be written
 * to. Setting StorageFolder, either directly or through a non-empty SelectedFolder, runs a probe
 * that writes and then deletes a throwaway file. Any failure text goes into ErrorMessage, which
 * also drives HasErrorMessage. Construction loads the current location from the app, and
 * SaveSettings writes StorageFolder into the program settings and persists the config.
 */
using Evdanor.Models.Annotations;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.IndexCreator.Interfaces;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using Evdanor.Logging.Interfaces;
using Evdanor.Translation;
using Evdanor.Helper.Wrapper;

namespace Evdanor.IndexCreator.ViewModels
{
    public class SettingsStorageFolderViewModel : INotifyPropertyChanged
    {
        private IApp _app;
        private ILogger _log;
        private IFileWrapper _fileWrapper;
        private ILanguageSource _languageSource;

        private string _storageFolder;
        private string _errorMessage;
        private string _selectedFolder;

        #region Bindings
        public string StorageFolder
        {
            get => _storageFolder;
            set
            {
                _storageFolder = value;
                // The check runs before the notification, so by the time bindings react,
                // ErrorMessage already reflects the new path.
                CheckWriteAccess(_storageFolder);
                OnPropertyChanged();
            }
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            private set
            {
                _errorMessage = value;
                OnPropertyChanged();
                // HasErrorMessage is computed from ErrorMessage, so its change is announced here
                // as well.
                OnPropertyChanged(nameof(HasErrorMessage));
            }
        }

        public bool HasErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

        public string SelectedFolder
        {
            get => _selectedFolder;
            set
            {
                _selectedFolder = value;
                // A null or empty selection leaves StorageFolder and its current error state
                // unchanged.
                if (!string.IsNullOrEmpty(SelectedFolder))
                {
                    StorageFolder = SelectedFolder;
                }
                OnPropertyChanged();
            }
        }
        #endregion

        #region Constructor
        public SettingsStorageFolderViewModel()
        {
            InitDependencies();
            Init();
        }
        public SettingsStorageFolderViewModel(IApp app, ILogger logger, IFileWrapper fileWrapper, ILanguageSource languageSource)
        {
            _app = app ?? throw new Exception("IApp not initialized!");
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
            _languageSource = languageSource ?? throw new Exception("ILanguageSource not initialized!");

            Init();
        }

        private void Init()
        {
            InitView();
        }

        private void InitDependencies()
        {
            _app = (App)System.Windows.Application.Current;
            _log = _app.Logger;
            _fileWrapper = new FileWrapper();
            _languageSource = LanguageSource.Instance;
        }
        #endregion

        #region Methods
        private void InitView()
        {
            // Goes through the setter, so the initial location is probed too and any error is
            // visible immediately.
            StorageFolder = _app.GetPdfStorageLocation();
        }

        public void SaveSettings()
        {
            _log.Info($"{nameof(SaveSettings)}()");

            // The folder is stored even while ErrorMessage is set; the probe does not block
            // saving.
            _app.ConfigSettings.ProgramSettings.PdfStorageLocation = StorageFolder;
            _app.SaveConfig();
        }

        private void CheckWriteAccess(string path)
        {
            _log.Info($"{nameof(CheckWriteAccess)}( path: '{path}' )");

            // Cleared first, so a path that now passes drops the error left by the previous path.
            ErrorMessage = string.Empty;
            try
            {
                // A random file name keeps the probe from overwriting an existing file. A null
                // path makes Path.Combine throw, and the general catch handles it.
                string file = Path.Combine(path, Path.GetRandomFileName());
                _fileWrapper.WriteAllText(file, "sb");
                _fileWrapper.Delete(file);
            }
            catch (FileNotFoundException e)
            {
                _log.Exception(e);
                // A missing-file failure is shown as a translated message, while any other
                // exception shows its own Message text.
                ErrorMessage = _languageSource["SBIC_Error_DirectoryAccessDenied"];
            }
            catch (Exception e)
            {
                _log.Exception(e);
                ErrorMessage = e.Message;
            }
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
