/*
 * Backs a start screen with bindable text and flags, built once during construction. Init first
 * reads each cached structure file from disk, puts it on the shared application object and formats
 * its last-fetch time. It then summarizes the license or picks a license error text. Each cache
 * has its own try block, so a missing or unreadable file keeps that entry's "--" placeholder and
 * the other caches still load. Every setter raises PropertyChanged through OnPropertyChanged so
 * bound views refresh.
 */
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models;
using Evdanor.License.Models.Enums.IndexCreator;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Translation;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Evdanor.IndexCreator.ViewModels
{
    public class StartViewModel : INotifyPropertyChanged
    {
        private IApp _app;
        private ILogger _log;
        private IStructureRepository _structureRepository;
        private IFileWrapper _fileWrapper;
        private IDefaultApplicationHelper _defaultApplicationHelper;
        private ILanguageSource _languageSource;

        /// <summary>
        /// The "--" placeholder stays visible unless the cache file exists and loads; otherwise
        /// InitFetchedStructure overwrites it with the prefixed date and time.
        /// </summary>
        private string _fetchedDatevUoDate = "--";
        public string FetchedDatevUoDate
        {
            get { return _fetchedDatevUoDate; }
            // The setter is private, so only this class writes the value. CallerMemberName makes
            // OnPropertyChanged report "FetchedDatevUoDate" without passing a string.
            private set
            {
                _fetchedDatevUoDate = value;
                OnPropertyChanged();
            }
        }

        private string _fetchedDatevMyTaxesDate = "--";

        public string FetchedDatevMyTaxesDate
        {
            get { return _fetchedDatevMyTaxesDate; }
            private set
            {
                _fetchedDatevMyTaxesDate = value;
                OnPropertyChanged();
            }
        }


        private string _fetchedDatevDmsDate = "--";
        public string FetchedDatevDmsDate
        {
            get { return _fetchedDatevDmsDate; }
            // Unlike the DATEV UO and MyTaxes dates, this setter is public, so code outside the
            // class can also overwrite the text.
            set
            {
                _fetchedDatevDmsDate = value;
                OnPropertyChanged();
            }
        }


        private string _fetchedAgendaDate = "--";
        public string FetchedAgendaDate
        {
            get { return _fetchedAgendaDate; }
            set
            {
                _fetchedAgendaDate = value;
                OnPropertyChanged();
            }
        }

        private string _fetchedDatevPersonalAkteDate = "--";
        public string FetchedDatevPersonalAkteDate
        {
            get { return _fetchedDatevPersonalAkteDate; }
            set
            {
                _fetchedDatevPersonalAkteDate = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// InitLicense clears this to empty and then appends to it when a license object exists.
        /// Without one it stays "--".
        /// </summary>
        private string _licenseDetails = "--";
        public string LicenseDetails
        {
            get { return _licenseDetails; }
            private set
            {
                _licenseDetails = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// InitLicense sets this to true exactly when the license service has no
        /// IndexCreatorLicense, and to false otherwise.
        /// </summary>
        private bool _showMissingLicenseWarning;
        public bool ShowMissingLicenseWarning
        {
            get { return _showMissingLicenseWarning; }
            set
            {
                _showMissingLicenseWarning = value;
                OnPropertyChanged();
            }
        }

        private bool _isAgendaAvailable;
        public bool IsAgendaAvailable
        {
            get { return _isAgendaAvailable; }
            set
            {
                _isAgendaAvailable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stays null while a license object exists. It is set only on the no-license branch, to
        /// one of two translated texts.
        /// </summary>
        private string _licenseErrorText;
        public string LicenseErrorText
        {
            get { return _licenseErrorText; }
            private set
            {
                _licenseErrorText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Used when no dependencies are passed in. InitDependencies must run before Init, because
        /// Init dereferences _log, _fileWrapper, _structureRepository and _app.
        /// </summary>
        public StartViewModel()
        {
            InitDependencies();
            Init();
        }

        public StartViewModel(
            IApp app,
            ILogger logger,
            IStructureRepository structureRepository,
            IFileWrapper fileWrapper,
            IDefaultApplicationHelper defaultApplicationHelper,
            ILanguageSource languageSource)
        {
            // A null argument throws at once, before Init, so Init never runs with an unset
            // dependency. The exception is a plain Exception, not ArgumentNullException.
            _app = app ?? throw new Exception("IApp not initialized!");
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _structureRepository = structureRepository ?? throw new Exception("IStructureRepository not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
            _defaultApplicationHelper = defaultApplicationHelper ?? throw new Exception("IDefaultApplicationHelper not initialized!");
            _languageSource = languageSource ?? throw new Exception("ILanguageSource not initialized!");

            Init();
        }

        private void InitDependencies()
        {
            //log and app object
            _app = (App)System.Windows.Application.Current;
            // Needs the preceding cast to succeed. The cast throws InvalidCastException if the
            // running application is not of type App.
            _log = _app.Logger;

            //store dependencys
            _structureRepository = new Components.StructureRepository(_app, _log, _app.GetStructureCacheDir());


            //wrapper
            _fileWrapper = new FileWrapper();
            // The helper shares the logger taken from the application object.
            _defaultApplicationHelper = new DefaultApplicationHelper(_log);

            //language
            _languageSource = LanguageSource.Instance;


        }

        /// <summary>
        /// Caches load before license evaluation. The two steps are independent, and exceptions
        /// from InitLicense are not caught here.
        /// </summary>
        private void Init()
        {
            _log.Info();

            InitFetchedStructure();
            InitLicense();
        }

        private void InitFetchedStructure()
        {
            //DATEV cache
            try
            {
                // Checking for the file first makes an absent cache a normal case and keeps it out
                // of the exception log.
                if (_fileWrapper.Exists(_structureRepository.DatevUoStructureCacheFile))
                {
                    // The whole saved structure is stored on the app, and its Structure also
                    // becomes the app's current selection.
                    var datev = _structureRepository.LoadFromFile(_structureRepository.DatevUoStructureCacheFile);
                    _app.DatevUoSavedStructure = datev;
                    _app.DatevUoStructureSelection = datev.Structure;

                    // The prefix comes from LanguageSource.Instance, not the injected
                    // _languageSource, so an injected source does not affect this text. The result
                    // is prefix, short date, a space and short time, all in the current culture's
                    // formats.
                    FetchedDatevUoDate = $"{LanguageSource.Instance["SBIC_Start_LastFetch"]}{datev.FetchedAt.ToShortDateString()}" +
                                     $" {datev.FetchedAt.ToShortTimeString()}";
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed, so the remaining caches are still
                // attempted and this date keeps its previous value.
                _log.Exception(exception);
            }

            try
            {
                if (_fileWrapper.Exists(_structureRepository.DatevMyTaxesStructureCacheFile))
                {
                    var datev = _structureRepository.LoadFromFile(_structureRepository.DatevMyTaxesStructureCacheFile);
                    _app.DatevMyTaxesSavedStructure = datev;
                    _app.DatevMyTaxesStructureSelection = datev.Structure;

                    FetchedDatevMyTaxesDate = $"{LanguageSource.Instance["SBIC_Start_LastFetch"]}{datev.FetchedAt.ToShortDateString()}" +
                                         $" {datev.FetchedAt.ToShortTimeString()}";
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
            }

            //DATEV DMS cache
            try
            {
                if (_fileWrapper.Exists(_structureRepository.DatevDmsStructureCacheFile))
                {
                    var datev = _structureRepository.LoadFromFile(_structureRepository.DatevDmsStructureCacheFile);
                    // Unlike the other sources, DMS assigns only the selection; no saved structure
                    // is stored on the app.
                    _app.DatevDmsStructureSelection = datev.Structure;

                    FetchedDatevDmsDate = $"{LanguageSource.Instance["SBIC_Start_LastFetch"]}{datev.FetchedAt.ToShortDateString()}" +
                                         $" {datev.FetchedAt.ToShortTimeString()}";
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
            }

            //Agenda cache
            try
            {
                if (_fileWrapper.Exists(_structureRepository.AgendaStructureCacheFile))
                {
                    // Uses the same repository loader as the DATEV caches, reading the Agenda
                    // cache file path instead.
                    var agenda = _structureRepository.LoadFromFile(_structureRepository.AgendaStructureCacheFile);

                    _app.AgendaSavedStructure = agenda;
                    _app.AgendaStructureSelection = agenda.Structure;


                    FetchedAgendaDate = $"{LanguageSource.Instance["SBIC_Start_LastFetch"]}{agenda.FetchedAt.ToShortDateString()}" +
                                        $" {agenda.FetchedAt.ToShortTimeString()}";
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
            }

            //DATEV Personal Akte cache
            try
            {
                if (_fileWrapper.Exists(_structureRepository.DatevPersonalAkteStructureCacheFile))
                {
                    var datev = _structureRepository.LoadFromFile(_structureRepository.DatevPersonalAkteStructureCacheFile);
                    _app.DatevPersonalAkteSavedStructure = datev;
                    _app.DatevPersonalAkteStructureSelection = datev.Structure;

                    // Same format as the other dates. This is the last cache tried, and its
                    // failure is also only logged.
                    FetchedDatevPersonalAkteDate = $"{LanguageSource.Instance["SBIC_Start_LastFetch"]}{datev.FetchedAt.ToShortDateString()}" +
                                         $" {datev.FetchedAt.ToShortTimeString()}";
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
            }
        }

        private void InitLicense()
        {
            _log.Info();
            // A license object counts as valid here. Its absence leads to the warning branch,
            // whatever the cause.
            if(_app.LicenseService.IndexCreatorLicense != null)
            {
                ShowMissingLicenseWarning = false;
                // Replaces "--" with an empty string so the appends below start clean. If neither
                // condition matches, the details stay empty rather than "--".
                LicenseDetails = string.Empty;

                //Agenda
                if (!String.IsNullOrEmpty(_app.LicenseService.IndexCreatorLicense.AgendaEmail))
                {
                    // The email is wrapped as "Agenda: '...<email>'" and ends with CRLF, so a
                    // following DATEV line starts on its own line.
                    LicenseDetails += $"Agenda: '...{_app.LicenseService.IndexCreatorLicense.AgendaEmail}'\r\n";
                }

                //DATEV UO + My Taxes
                if (_app.LicenseService.IndexCreatorLicense.LicenseEdition == LicenseEdition.Unlimited ||
                    _app.LicenseService.IndexCreatorLicense.LicenseEdition == LicenseEdition.Standard)
                {
                    // Only the Unlimited and Standard editions add this line. For example, three
                    // unlocked consultants give "DATEV: 3 Beraternummern".
                    var datevConsultants = _app.LicenseService.IndexCreatorLicense.UnlockedDatevConsultants;
                    LicenseDetails += $"DATEV: {datevConsultants.Count} " +
                                      $"Beraternummern";
                }
            }
            else
            {
                ShowMissingLicenseWarning = true;
                // An empty or missing configured key means no license was entered. A key that is
                // present while the license object is null is shown as a license error instead.
                if (string.IsNullOrEmpty(_app.ConfigSettings.LicenseSettings.LicenseKey))
                {
                    LicenseErrorText = _languageSource["SBIC_Start_NoLicenseFound"];
                }
                else
                {
                    LicenseErrorText = _languageSource["SBIC_Start_LicenseError"];
                }
            }
        }


        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call makes raising the event a no-op when nothing is
            // subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
