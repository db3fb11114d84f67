/*
 * Backs the settings page by holding six lazily created settings user controls, two warnings about
 * missing external runtimes, and a LicenseInfo built from the configured license key. Both
 * constructors end in Init, which sets the warning flags and then builds LicenseInfo and
 * subscribes to its LicenseKeyChanged event. A key change revalidates through the app's license
 * service and rebuilds LicenseInfo. SaveSettings and DiscardSettings fan out to the data contexts
 * of the child controls, casting each to its expected view model type. SaveSettings also writes
 * the key to the config and reloads the license service.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Evdanor.Models.Annotations;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Views.UserControls.Settings;
using Evdanor.License.Models.Enums;
using Evdanor.License.Models.Licenses;
using Evdanor.Logging.Interfaces;
using Evdanor.Models;
using Evdanor.Themes.Models;
using Evdanor.Translation;

namespace Evdanor.IndexCreator.ViewModels
{
    /// <summary>
    /// Represents the view model for the settings page. Implements the <see cref="INotifyPropertyChanged" /> interface.
    /// </summary>
    public class SettingsViewModel : INotifyPropertyChanged
    {
        #region Backing Fields

        /// <summary>
        /// Set either by the injecting constructor or by InitDependencies, and read by Init, so
        /// both constructors must fill these fields before calling Init.
        /// </summary>
        private IApp _app;
        private ILogger _log;
        private ILanguageSource _languageSource;
        private IDateTimeHelper _dateTimeHelper;
        private DateTimeHelperTranslation _dateTimeHelperTranslation;

        private bool _showMissingPdfApplicationWarning;
        private bool _showMissingWebView2RuntimeWarning;

        private UserControl _settingsLogoView;
        private UserControl _settingsDatevView;
        private UserControl _settingsDatevDmsView;
        private UserControl _settingsStorageFolderView;
        private UserControl _settingsTocView;
        private UserControl _settingsRegisterView;

        private LicenseInfo _licenseInfo;

        #endregion

        #region Public Properties

        public bool ShowMissingPdfApplicationWarning
        {
            get => _showMissingPdfApplicationWarning;
            private set
            {
                _showMissingPdfApplicationWarning = value;
                OnPropertyChanged();
            }
        }

        public bool ShowMissingWebView2RuntimeWarning
        {
            get => _showMissingWebView2RuntimeWarning;
            set
            {
                _showMissingWebView2RuntimeWarning = value;
                OnPropertyChanged();
            }
        }

        public UserControl SettingsLogoView
        {
            // Created on first read, so SaveSettings or DiscardSettings build the control even if
            // the page never showed it; the null-coalescing assignment also recreates it on the
            // next read after null is set.
            get => _settingsLogoView ??= new SettingsLogo();
            private set
            {
                _settingsLogoView = value;
                OnPropertyChanged();
            }
        }

        public UserControl SettingsDatevView
        {
            get => _settingsDatevView ??= new SettingsDatev();
            set
            {
                _settingsDatevView = value;
                OnPropertyChanged();
            }
        }

        public UserControl SettingsDatevDmsView
        {
            get => _settingsDatevDmsView ??= new SettingsDatevDms();
            set
            {
                _settingsDatevDmsView = value;
                OnPropertyChanged();
            }
        }

        public UserControl SettingsStorageFolderView
        {
            get => _settingsStorageFolderView ??= new SettingsStorageFolder();
            private set
            {
                _settingsStorageFolderView = value;
                OnPropertyChanged();
            }
        }

        public UserControl SettingsTocView
        {
            get => _settingsTocView ??= new SettingsToc();
            private set
            {
                _settingsTocView = value;
                OnPropertyChanged();
            }
        }

        public UserControl SettingsRegisterView
        {
            get => _settingsRegisterView ??= new SettingsRegister();
            private set
            {
                _settingsRegisterView = value;
                OnPropertyChanged();
            }
        }

        public LicenseInfo LicenseInfo
        {
            get => _licenseInfo;
            set
            {
                _licenseInfo = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor used by XAML designer
        /// </summary>
        public SettingsViewModel()
        {
            InitDependencies();
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsViewModel" /> class.
        /// </summary>
        /// <param name="app">The application.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="languageSource">The language source.</param>
        /// <param name="dateTimeHelper">The date time helper.</param>
        /// <param name="dateTimeHelperTranslation">The date time helper translation.</param>
        public SettingsViewModel(IApp app, ILogger logger, ILanguageSource languageSource,
            IDateTimeHelper dateTimeHelper, DateTimeHelperTranslation dateTimeHelperTranslation)
        {
            // Each missing dependency throws a plain Exception naming the interface, not an
            // ArgumentNullException.
            _app = app ?? throw new Exception("IApp not initialized!");
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _languageSource = languageSource ?? throw new Exception("ILanguageSource not initialized!");
            _dateTimeHelper = dateTimeHelper ?? throw new Exception("IDateTimeHelper not initialized!");
            _dateTimeHelperTranslation = dateTimeHelperTranslation ??
                                         throw new Exception("DateTimeHelperTranslation not initialized!");
            Init();
        }

        #endregion


        #region Utilities

        private void InitDependencies()
        {
            // Works only when the running application object implements IApp and is the App type;
            // otherwise the casts throw InvalidCastException.
            _app = (IApp)System.Windows.Application.Current;
            _log = ((App)System.Windows.Application.Current).Logger;
            _languageSource = LanguageSource.Instance;
            _dateTimeHelper = new DateTimeHelper();

            // The seventeen keys are passed by position: singular units from year to second, the
            // same seven units in plural, then now, yesterday and today. Changing the order would
            // mislabel the text produced by UnixTimeStampToAge.
            _dateTimeHelperTranslation = new DateTimeHelperTranslation(_languageSource["DateTime_Year"],
                _languageSource["DateTime_Month"],
                _languageSource["DateTime_Week"],
                _languageSource["DateTime_Day"],
                _languageSource["DateTime_Hour"],
                _languageSource["DateTime_Minute"],
                _languageSource["DateTime_Second"],
                _languageSource["DateTime_Years"],
                _languageSource["DateTime_Months"],
                _languageSource["DateTime_Weeks"],
                _languageSource["DateTime_Days"],
                _languageSource["DateTime_Hours"],
                _languageSource["DateTime_Minutes"],
                _languageSource["DateTime_Seconds"],
                _languageSource["DateTime_Now"],
                _languageSource["DateTime_Yesterday"],
                _languageSource["DateTime_Today"]);
        }

        private void Init()
        {
            // The warning flags are set before the license is read, and both steps log through
            // _log.
            InitViews();

            InitLicense();
        }

        private void InitViews()
        {
            _log.Info("InitViews()");
            // The flags are the negation of the detection results, so they turn true only when the
            // app reports the PDF application or the WebView2 runtime as missing.
            ShowMissingPdfApplicationWarning = !_app.DefaultPdfApplicationFound();
            ShowMissingWebView2RuntimeWarning = !_app.WebView2RuntimeFound();
        }

        private void InitLicense()
        {
            _log.Info("InitLicense()");
            LicenseInfo = GetLicenseInfo(_app.ConfigSettings.LicenseSettings.LicenseKey);
            // Subscribing here makes an edit to the key in the bound LicenseInfo trigger
            // OnLicenseKeyChanged.
            LicenseInfo.LicenseKeyChanged += OnLicenseKeyChanged;
        }

        private LicenseInfo GetLicenseInfo(string licenseKey)
        {
            _log.Info("InitLicense()");
            // Status and type are read from the service after Decrypt, so they reflect the service
            // state at that moment, not the key alone.
            var license = _app.LicenseService.Decrypt(licenseKey);

            // initialize license info
            var licenseInfo = new LicenseInfo()
            {
                LicenseStatus = _app.LicenseService.LicenseStatus,
                LicenseStatusText = TranslateLicenseStatus(_languageSource, _app.LicenseService.LicenseStatus),
                LicenseType = _app.LicenseService.LicenseType,
                LicenseTypeText = TranslateLicenseType(_languageSource, _app.LicenseService.LicenseType),
                LicenseKey = licenseKey,
                LicenseDescription = ((OfflineLicense)license)?.Description
            };

            // When Decrypt yields null, the info keeps only status, type, key and a null
            // description; ExpirationDate, ExpiresIn and AdditionalInfos stay at LicenseInfo
            // defaults.
            if (license != null)
            {
                // expiration date and expires in
                if (((OfflineLicense)license).Checks.FirstOrDefault(c => c.Type == ValidationCheck.ExpirationTime) !=
                    null)
                {
                    var expirationCheckObject = ((OfflineLicense)license).Checks.First(c =>
                        c.Type == ValidationCheck.ExpirationTime);
                    // Convert.ToDateTime returns DateTime.MinValue for a null object, which equals
                    // default, so a check without a date leads to the empty ExpiresIn set below.
                    var expirationDateObject = Convert.ToDateTime(expirationCheckObject.Object);

                    licenseInfo.ExpirationDate = expirationDateObject;
                    // The age runs from the current UTC time in Unix seconds to the expiration
                    // timestamp, with unit words taken from _dateTimeHelperTranslation.
                    licenseInfo.ExpiresIn =
                        _dateTimeHelper.UnixTimeStampToAge((ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                            _dateTimeHelper.DateTimeToUnixTimestamp(expirationDateObject),
                            _dateTimeHelperTranslation);

                    if (licenseInfo.ExpirationDate == default)
                    {
                        licenseInfo.ExpiresIn = string.Empty;
                    }
                }
                else
                {
                    // A license with no expiration check shows no remaining time.
                    licenseInfo.ExpiresIn = string.Empty;
                }


                // additional infos
                licenseInfo.AdditionalInfos = string.Empty;

                // An empty or null agenda email adds nothing. Otherwise it becomes its own line
                // ending in CRLF, ahead of the DATEV line.
                if (!string.IsNullOrEmpty(license.AgendaEmail))
                {
                    licenseInfo.AdditionalInfos += $"Agenda: {license.AgendaEmail}\r\n";
                }

                // Consultants are comma-separated, so 1001 and 1002 give "DATEV <translated label>
                // 1001, 1002"; with no consultants the line ends after the label.
                licenseInfo.AdditionalInfos +=
                    $"DATEV {_languageSource["SBIC_LicenseBerater"]} {string.Join(", ", license.UnlockedDatevConsultants)}";
            }

            return licenseInfo;
        }

        /// <summary>
        /// The logo settings are saved first and the license second. The license step writes and
        /// saves the config and reloads the license service before the remaining four child view
        /// models save. A DataContext of an unexpected type throws InvalidCastException and stops
        /// the later steps.
        /// </summary>
        public void SaveSettings()
        {
            _log.Info("SaveSettings()");
            ((SettingsLogoViewModel)SettingsLogoView.DataContext).SaveSettings();
            SaveLicense();
            SaveDatevSettings();
            SaveDatevDmsSettings();
            SaveStorageFolderSettings();
            SaveTocFileSettings();
            SaveRegisterSettings();
        }

        private void SaveLicense()
        {
            _log.Info("SaveLicense()");
            // The key is stored and the config persisted before the service is reloaded, so a
            // failure in Load or Initialize comes after the new key is already on disk.
            _app.ConfigSettings.LicenseSettings.LicenseKey = LicenseInfo.LicenseKey;
            _app.SaveConfig();

            // needed to work with new license
            _app.LicenseService.Load(LicenseInfo.LicenseKey);
            // Load and then Initialize with the same key make the service work with the new
            // license, as the comment above says.
            _app.LicenseService.Initialize(LicenseInfo.LicenseKey);
        }

        private void SaveDatevSettings()
        {
            _log.Info("SaveDatevSettings()");
            ((SettingsDatevViewModel)SettingsDatevView.DataContext).SaveSettings();
        }


        private void SaveDatevDmsSettings()
        {
            _log.Info("SaveDatevDmsSettings()");
            ((SettingsDatevDmsViewModel)SettingsDatevDmsView.DataContext).SaveSettings();
        }

        private void SaveStorageFolderSettings()
        {
            _log.Info("SaveStorageFolderSettings()");
            ((SettingsStorageFolderViewModel)SettingsStorageFolderView.DataContext).SaveSettings();
        }

        private void SaveTocFileSettings()
        {
            _log.Info("SaveTocFileSettings()");
            ((SettingsTocViewModel)SettingsTocView.DataContext).SaveSettings();
        }

        private void SaveRegisterSettings()
        {
            _log.Info("SaveRegisterSettings()");
            ((SettingsRegisterViewModel)SettingsRegisterView.DataContext).SaveSettings();
        }

        /// <summary>
        /// Only the logo and TOC view models are asked to discard; the other four child settings
        /// and the license key are left untouched.
        /// </summary>
        public void DiscardSettings()
        {
            _log.Info("DiscardSettings()");
            ((SettingsLogoViewModel)SettingsLogoView.DataContext).Discard();
            ((SettingsTocViewModel)SettingsTocView.DataContext).DiscardSettings();
        }

        /// <summary>
        /// Maps the three known statuses to translated texts; any other status value yields an
        /// empty string.
        /// </summary>
        private string TranslateLicenseStatus(ILanguageSource languageSource, LicenseStatus licenseStatus)
        {
            return licenseStatus switch
            {
                LicenseStatus.Valid => languageSource["SB_Enum_LicenseStatus_Valid"],
                LicenseStatus.Invalid => languageSource["SB_Enum_LicenseStatus_Invalid"],
                LicenseStatus.Expired => languageSource["SB_Enum_LicenseStatus_Expired"],
                _ => string.Empty
            };
        }

        private string TranslateLicenseType(ILanguageSource languageSource, LicenseType licenseType)
        {
            // Returns fixed German literals rather than translated keys; any type not listed falls
            // back to the enum member name.
            return licenseType switch
            {
                LicenseType.ApiLicense => "Api-Lizenz",
                LicenseType.OfflineLicense => "Offline-Lizenz",
                LicenseType.TemporaryLicense => "Temporäre Lizenz",
                LicenseType.LongTermLicense => "Langzeitlizenz",
                _ => licenseType.ToString()
            };
        }

        #endregion

        #region Event Handler

        private void OnLicenseKeyChanged(object sender, EventArgs e)
        {
            // Validate runs first so that GetLicenseInfo, which reads status and type from the
            // service, sees the result for the edited key.
            _app.LicenseService.Validate(LicenseInfo.LicenseKey);
            // The rebuilt info replaces the bound object, and the setter raises PropertyChanged
            // for LicenseInfo. Status and type are then copied again and announced on the new
            // object itself.
            LicenseInfo = GetLicenseInfo(LicenseInfo.LicenseKey);
            LicenseInfo.LicenseStatus = _app.LicenseService.LicenseStatus;
            LicenseInfo.LicenseType = _app.LicenseService.LicenseType;
            LicenseInfo.RaisePropertyChanged(nameof(LicenseInfo.LicenseStatus));
            LicenseInfo.RaisePropertyChanged(nameof(LicenseInfo.LicenseType));
        }

        #endregion

        #region PropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters can call
        /// OnPropertyChanged without arguments.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
