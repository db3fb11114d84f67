/*
 * Acts as the WPF application object and the central service hub. The constructor builds logging,
 * helpers, licensing, the XML config, the Datev and Agenda API clients and the TOC text file, and
 * the rest of the program reaches them through the IApp members. The order of those steps matters
 * because later steps read earlier state. InitDependencies supplies the storage path, file wrapper
 * and WebView2 installer that the config load uses. InitConfig must finish before InitApis and the
 * license setup, because both read ConfigSettings. Update checks run only on request and report
 * back through UpdateSearched.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Evdanor.ApiAuthentication;
using Evdanor.ApiAuthentication.Interfaces;
using Evdanor.ApiClient;
using Evdanor.ApiClient.Interfaces;
using Evdanor.ApiClient.Models;
using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;
using Evdanor.Crypto;
using Evdanor.Crypto.Interfaces;
using Evdanor.Datev.DesktopAPIs;
using Evdanor.Datev.DesktopAPIs.Interfaces;
using Evdanor.Datev.OnlineAPIs;
using Evdanor.Datev.OnlineAPIs.Interfaces;
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;
using Evdanor.Helper;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Installer.Installer;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.ImageProcessing;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models;
using Evdanor.License;
using Evdanor.License.Models.Licenses;
using Evdanor.Logging;
using Evdanor.Logging.Interfaces;
using Evdanor.Models;
using Evdanor.Models.Agenda;
using Evdanor.Models.Datev;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevPersonnel;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.RegisterCreator.Components;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.Translation.Models;
using ZipFile = System.IO.Compression.ZipFile;
using Version = System.Version;

namespace Evdanor.IndexCreator
{
    public partial class App : Application, IApp
    {
        #region fieldConstants

        /// <summary>
        /// Static, so it is created when the type is first used, before the constructor runs;
        /// LogFilePath therefore reads StoragePath.GetInstance() directly instead of relying on
        /// _storagePath.
        /// </summary>
        private static readonly ILogger _log = new Logger(LogFilePath, nameof(Evdanor) + "." + nameof(IndexCreator));
        private const string IC_CONFIG_FILE_TEXTS = "evdanor.IndexCreator_texts.xml";
        private const string IC_CONFIG_FILE_SETTINGS = "evdanor.IndexCreator_config.xml";
        /// <summary>
        /// Evaluates to "Evdanor.IndexCreator" and serves as the per-user folder name for config,
        /// tokens and caches, not only for logs.
        /// </summary>
        private const string LOG_FILE_NAME = nameof(Evdanor) + "." + nameof(IndexCreator);

        #endregion

        #region fieldStatics

        /// <summary>
        /// Static, so one notifier is shared by every App instance once InitNotifier has succeeded.
        /// </summary>
        private static INotifier _notifier;
        /// <summary>
        /// Static but assigned in InitDependencies; GetUserDir and the token file getters depend on
        /// it, so they must not run before that.
        /// </summary>
        private static IStoragePath _storagePath;

        #endregion

        #region fieldNonStatics

        private IDirectoryWrapper _directoryWrapper;
        private IUpdateCheck _updateCheck;
        private IDefaultApplicationHelper _defaultApplicationHelper;
        private IFileDownloader _fileDownloader;
        private IRegistryHelper _registryHelper;
        private IProcessUtil2 _processUtil2;
        private IEvdanorElevatorHelper _evdanorElevatorHelper;
        private IZip _zip;
        private IFileWrapper _fileWrapper;
        private IWebView2RuntimeInstaller _webView2RuntimeInstaller;
        private IRegisterContentManager _registerContentManager;
        /// <summary>
        /// Caches the resolved PDF folder; the value in ConfigSettings still takes precedence on
        /// every GetPdfStorageLocation call.
        /// </summary>
        private string _pdfStorageLocation;
        /// <summary>
        /// Stays null until InitConfig creates it, which turns SaveConfig into a no-op before then.
        /// </summary>
        private IConfigFile<IndexCreatorConfigSettings> _configFile;
        private IndexCreatorConfigSettings _configSettings;

        #endregion

        #region properties

        public IGdPictureActivation GdPictureActivation { get; private set; }

        public ILicenseService LicenseService { get; private set; }

        public IRegisterContentManager RegisterContentManager
        {
            get { return _registerContentManager; }
        }

        public IDatevAuth DatevMsAuth { get; private set; }
        public IDatevAuth DatevUoAuth { get; private set; }
        public IDatevAuth DatevPersonalAkteAuth { get; private set; }
        public IDatevOnlineApis DatevOnlineApis { get; private set; }
        public IDatevDesktopApis DatevDesktopApis { get; private set; }
        public AgendaApi AgendaAuth { get; private set; }

        public SavedStructure DatevMyTaxesSavedStructure { get; set; }
        public AgendaStructure AgendaStructure { get; set; }
        public SavedStructure AgendaSavedStructure { get; set; }
        public DatevPersonnels DatevPersonalAkteStructure { get; set; }
        public SavedStructure DatevPersonalAkteSavedStructure { get; set; }
        public List<StructureSelection> AgendaStructureSelection { get; set; }
        public SavedStructure DatevUoSavedStructure { get; set; }
        public ObservableCollection<StructureSelection> StructureSelection { get; set; }
        public DatevUoStructure DatevUoStructure { get; set; }
        public List<StructureSelection> DatevUoStructureSelection { get; set; }
        public DatevMyTaxesStructure DatevMyTaxesStructure { get; set; }
        public List<StructureSelection> DatevMyTaxesStructureSelection { get; set; }
        public DmsStructure DatevDmsStructure { get; set; }
        public List<StructureSelection> DatevDmsStructureSelection { get; set; }
        public List<StructureSelection> DatevPersonalAkteStructureSelection { get; set; }
        private static string LogFilePath => StoragePath.GetInstance()
                                                        .GetPath(PathType.LocalApplicationData,
                                                                 $"{nameof(Evdanor)}.{nameof(IndexCreator)}.LogFiles");
        public string UserDir { get; }

        /// <summary>
        /// Starts as Invalid until some caller picks a structure source.
        /// </summary>
        public StructureType StructureType { get; set; } = StructureType.Invalid;

        public ILogger Logger { get; } = _log;

        /// <summary>
        /// Initializes the notifier lazily and returns null while MainWindow or Dispatcher is not
        /// yet available.
        /// </summary>
        public INotifier Notifier
        {
            get
            {
                InitNotifier();
                return _notifier;
            }
        }


        public IndexCreatorConfigSettings ConfigSettings
        {
            get { return _configSettings; }
            // Every assignment writes the file at once; changing a nested property does not, so
            // such changes need an explicit SaveConfig call.
            set
            {
                _configSettings = value;
                SaveConfig();
            }
        }

        public bool UpdateAvailable { get; private set; } = false;
        public UpdateCheckVersionInfo VersionInfo { get; private set; }

        public DateTime LastUpdateCheck { get; private set; }

        /// <summary>
        /// Each read calls GetPath with createPath true, so the TokenStorage folder under
        /// Evdanor.IndexCreator is created if missing; the three token getters differ only in file
        /// name.
        /// </summary>
        public string DatevMsTokenFile
        {
            get
            {
                return Path.Combine(_storagePath.GetPath(PathType.LocalApplicationData, Path.Combine(LOG_FILE_NAME, "TokenStorage"), createPath: true), "DatevMs.token");
            }
        }

        public string DatevUoTokenFile
        {
            get
            {
                return Path.Combine(_storagePath.GetPath(PathType.LocalApplicationData, Path.Combine(LOG_FILE_NAME, "TokenStorage"), createPath: true), "DatevUo.token");
            }
        }

        public string DatevPersonalAkteTokenFile
        {
            get
            {
                return Path.Combine(_storagePath.GetPath(PathType.LocalApplicationData, Path.Combine(LOG_FILE_NAME, "TokenStorage"), createPath: true), "DatevPersonnel.token");
            }
        }

        /// <summary>
        /// The explicit interface members expose the inherited Dispatcher and MainWindow through
        /// IApp.
        /// </summary>
        Dispatcher IApp.Dispatcher
        {
            get { return base.Dispatcher; }
        }

        Window IApp.MainWindow
        {
            get { return base.MainWindow; }
        }

        #endregion

        #region events

        public event EventHandler<UpdateCheckEventArgs> UpdateSearched;

        /// <summary>
        /// UpdateAvailable only ever changes to true, so a later check that finds nothing leaves an
        /// earlier positive result in place; LastUpdateCheck is stamped whatever the result.
        /// </summary>
        private void UpdateCheck_OnUpdateSearched(object sender, UpdateCheckEventArgs e)
        {
            if (e.UpdateAvailable)
            {
                UpdateAvailable = true;
                VersionInfo = _updateCheck.VersionInfo;
            }

            LastUpdateCheck = DateTime.Now;
            // The sender passed on is typeof(App), not this instance.
            UpdateSearched?.Invoke(typeof(App), e);
        }

        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            _log.Warn("App_OnStartup()");
        }

        private void App_OnExit(object sender, ExitEventArgs e)
        {
            _log.Warn("App_OnExit()");
        }

        /// <summary>
        /// Only logs; e.Handled stays false, so WPF's default handling of the exception still
        /// follows.
        /// </summary>
        private void App_OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            _log.Exception(e.Exception);
        }

        #endregion

        #region ctor

        public App()
        {

            // Logging comes first so that every later step can report failures.
            InitLogger();
            _log.Warn("App()");
            _log.Warn($"Version: {GetLocalVersion()}");
            // Must precede ActivateGdPicture, GetUserDir and InitConfig, which use the storage
            // path, file wrapper and WebView2 installer created here.
            InitDependencies();

            ActivateGdPicture();
            UserDir = GetUserDir();

            // ConfigSettings always holds an object after this, a default one if loading failed,
            // which is what InitApis and the license lines below dereference.
            InitConfig();
            InitApis();
            
            var apiKey = ConfigSettings.LicenseSettings.LicenseKey;
            // The key comes from the loaded config; with a default config it is whatever
            // IndexCreatorConfigSettings starts with.
            LicenseService.Initialize(apiKey);
            LicenseService.Load(apiKey);

            // Runs last because it needs both _fileWrapper and _registerContentManager from
            // InitDependencies.
            InitTocFile();
        }

        #endregion

        #region backend

        private void InitLogger()
        {
            
            
        }

        private void InitDependencies()
        {
            _storagePath = StoragePath.GetInstance();
            _directoryWrapper = new DirectoryWrapper();

            IBase64Helper base64Helper = new Base64Helper(_log);
            ICryptoService cryptoService = new CryptoService(_log, base64Helper);
            // Same singleton as _storagePath, held in a local for the installer constructor.
            IStoragePath storagePath = StoragePath.GetInstance();
            IInstallationPathHelper installationPathHelper = new InstallationPathHelper(_log);
            LicenseManager<IndexCreatorLicense> manager = new LicenseManager<IndexCreatorLicense>(_log, cryptoService, base64Helper);
            LicenseService = new LicenseService(_log, manager);
            _defaultApplicationHelper = new DefaultApplicationHelper(_log);
            _fileDownloader = new FileDownloader(_log);
            _registryHelper = new RegistryHelper(_log);
            _processUtil2 = new ProcessUtil2(_log);
            _evdanorElevatorHelper = new EvdanorElevatorHelper(_log);
            // Zip gets its own FileWrapper instance, separate from _fileWrapper.
            _zip = new Helper.Helpers.Zip(_log, new FileWrapper());
            _fileWrapper = new FileWrapper();
            // Needs the downloader, registry, process, elevation and zip helpers built just above,
            // so those lines must stay before it.
            _webView2RuntimeInstaller = new WebView2RuntimeInstaller(_log, _fileDownloader, _registryHelper, _fileWrapper,
                                                                 _processUtil2, _evdanorElevatorHelper, _zip,
                                                                 storagePath, installationPathHelper);


            _registerContentManager = new RegisterContentManager(_log);
            IJsonHelper jsonHelper = new JsonHelper(_log);
            IEvdanorSupportVersions apiUpdateHelper = new EvdanorSupportVersions(_log, jsonHelper);
            _updateCheck = new UpdateCheck(_log, apiUpdateHelper, jsonHelper);
        }

        public string GetUserDir()
        {
            return _storagePath.GetPath(PathType.LocalApplicationData, LOG_FILE_NAME);
        }

        /// <summary>
        /// The config value wins whenever it is non-empty. Otherwise the cached field is used, and
        /// only if that is empty too is a default under LocalApplicationData named
        /// evdanor.IndexCreator-Register chosen. For example, with an empty config and cache, the
        /// default path is computed, created if absent and stored back into the config.
        /// </summary>
        public string GetPdfStorageLocation()
        {
            if (!string.IsNullOrEmpty(ConfigSettings.ProgramSettings.PdfStorageLocation))
            {
                _pdfStorageLocation = ConfigSettings.ProgramSettings.PdfStorageLocation;
            }

            if (string.IsNullOrEmpty(_pdfStorageLocation))
            {
                _pdfStorageLocation = _storagePath.GetPath(PathType.LocalApplicationData,
                                                           "evdanor.IndexCreator-Register", false, false);
                // A failed directory creation is only logged; the path is still returned and
                // saved.
                try
                {

                    if (!_directoryWrapper.Exists(_pdfStorageLocation))
                    {
                        _directoryWrapper.CreateDirectory(_pdfStorageLocation);
                    }
                }
                catch (Exception ex)
                {
                    _log.Exception(ex);
                }

                // Persisting the default means later calls take the config branch above.
                ConfigSettings.ProgramSettings.PdfStorageLocation = _pdfStorageLocation;
                SaveConfig();
            }

            return _pdfStorageLocation;
        }

        public string GetUserDir(string subFolder)
        {
            return _storagePath.GetPath(PathType.LocalApplicationData, Path.Combine(LOG_FILE_NAME, subFolder));
        }

        private string GetConfigDir()
        {
            // nameof(Config) yields "Config", so the config and TOC files live in
            // Evdanor.IndexCreator\Config.
            return GetUserDir(nameof(Config));
        }

        public string GetStructureCacheDir()
        {
            return GetUserDir("StructureCache");
        }

        private void InitConfig()
        {
            _log.Info("InitConfig");
            // _configFile is still null here, so this assignment saves nothing; it only guarantees
            // a non-null default if anything below throws.
            ConfigSettings = new IndexCreatorConfigSettings();

            try
            {
                string configFile = GetConfigFile();
                _log.Debug("configFile: " + configFile);
                _configFile = new ConfigFile<IndexCreatorConfigSettings>(_log, configFile);
                // A missing file is created before Load, so a first run loads a fresh file instead
                // of failing.
                _configFile.CreateConfigIfNotExists();
                try
                {
                    // Going through the setter, the loaded settings are immediately saved back to
                    // the same file.
                    ConfigSettings = _configFile.Load();
                }
                catch (System.InvalidOperationException ex)
                {
                    _log.Exception(ex);

                    string content = _fileWrapper.ReadAllText(configFile);
                    content = content.Replace("<AuthenticationBrowser>SystemDefaultBrowser</AuthenticationBrowser>",
                                              "<AuthenticationBrowser>SystemDefault</AuthenticationBrowser>");
                    _fileWrapper.WriteAllText(configFile, content);
                    ConfigSettings = _configFile.Load();

                }

                ConfigVersionUpdate();
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }
        }

        /// <summary>
        /// All three DatevAuth instances get the same endpoint mode from the config, differing only
        /// in authentication type.
        /// </summary>
        private void InitApis()
        {
            // Datev-API members
            DatevMsAuth = new DatevAuth(_log, DatevAuthenticationType.MeineSteuern, ConfigSettings.DatevSettings.DatevEndPointMode);
            DatevUoAuth = new DatevAuth(_log, DatevAuthenticationType.UnternehmenOnline, ConfigSettings.DatevSettings.DatevEndPointMode);
            DatevPersonalAkteAuth = new DatevAuth(_log, DatevAuthenticationType.Personnel, ConfigSettings.DatevSettings.DatevEndPointMode);
            // AgendaAuthority and AgendaClientsEndpoint are static, so they are set before the
            // instance is created and are shared by every AgendaApi.
            AgendaApi.AgendaAuthority = ConfigSettings.AgendaSettings.AgendaAuthority;
            AgendaApi.AgendaClientsEndpoint = ConfigSettings.AgendaSettings.AgendaClientsEndpoint;
            AgendaAuth = new AgendaApi(_log);

            RestSharpHelper restSharp = new RestSharpHelper(_log);

            // Online and desktop API calls both use a 30-second timeout.
            restSharp.Timeout = TimeSpan.FromSeconds(30);
            DatevOnlineApis = new DatevOnlineApis(_log, restSharp);
            DatevOnlineApis.DatevEndPointMode = ConfigSettings.DatevSettings.DatevEndPointMode;

            DatevDesktopApis = new DatevDesktopApis(_log);
            DatevDesktopApis.Timeout = TimeSpan.FromSeconds(30);
        }

        #endregion

        public void SaveConfig()
        {
            _log.Info("SaveConfig");
            _configFile?.Save(ConfigSettings);
        }

        private void ConfigVersionUpdate()
        {
            if (!WebView2RuntimeFound())
            {
                ConfigSettings.DatevSettings.AuthenticationBrowser = AuthenticationBrowser.SystemDefault;
                SaveConfig();
            }

            if (string.IsNullOrEmpty(ConfigSettings.ProgramSettings.ProgramVersion))
            {
                ConfigSettings.ProgramSettings.ProgramVersion = GetLocalVersion().ToString();
                ConfigSettings.RegisterSettings.ClientInfosOnEveryPage = true;
                SaveConfig();
            }
            else if (ConfigSettings.ProgramSettings.ProgramVersion != GetLocalVersion().ToString())
            {
                ConfigSettings.ProgramSettings.ProgramVersion = GetLocalVersion().ToString();
                SaveConfig();
            }
        }

        private string GetConfigFile()
        {
            return Path.Combine(GetConfigDir(), IC_CONFIG_FILE_SETTINGS);
        }

        public string GetTocFileName()
        {
            return Path.Combine(GetConfigDir(), IC_CONFIG_FILE_TEXTS);
        }

        private void ActivateGdPicture()
        {
            _log.Info("ActivateGdPicture()");
            try
            {
                GdPictureActivation = new GdPictureActivation(_log);
                GdPictureActivation.ActivateGdPicture(LicenseMode.ImagingPro);
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }
            
        }

        /// <summary>
        /// Runs synchronously on the calling thread and adds the handler to _updateCheck on every
        /// call.
        /// </summary>
        public void CheckUpdates()
        {
            _log.Info("CheckUpdates()");
            _updateCheck.UpdateSearched += UpdateCheck_OnUpdateSearched;
            _updateCheck.CheckUpdate(GetLocalVersion());
            // Reflects the event only if CheckUpdate raised it before returning.
            _log.Debug("update available: " + UpdateAvailable);
        }

        public void CheckUpdatesAsync()
        {
            _log.Info("CheckUpdatesAsync()");
            // Fire-and-forget on a thread-pool thread, so anything CheckUpdate raises
            // synchronously reaches UpdateSearched subscribers off the UI thread.
            Task.Run(CheckUpdates);
        }

        public Version GetLocalVersion()
        {
            // Reads the assembly version, which is also the value compared against the stored
            // ProgramVersion and sent to the update check.
            return Assembly.GetExecutingAssembly().GetName().Version;
        }


        public string GetCopyright()
        {
            AssemblyCopyrightAttribute copyrightAttribute =
                (AssemblyCopyrightAttribute)Assembly.GetExecutingAssembly()
                                                    .GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)
                                                    .FirstOrDefault();
            if (copyrightAttribute is not null)
            {
                return copyrightAttribute.Copyright;
            }

            return null;
        }

        /// <summary>
        /// Checks whether the pdf file type has any predefined program to open it
        /// </summary>
        /// <returns>true if there is a program to open pdf files</returns>
        public bool DefaultPdfApplicationFound()
        {
            _log.Info("DefaultPdfApplicationFound()");
            return _defaultApplicationHelper.GetDefaultApplication("pdf") is not null;
        }


        /// <summary>
        /// Checks whether a WebView2-Runtimeversion is installed or not.
        /// </summary>
        /// <returns>true if a webView2Runtime was found, false if no webView2Runtime available</returns>
        public bool WebView2RuntimeFound()
        {
            _log.Info("WebView2RuntimeFound()");

            // Checks against the installer's own WebView2RequiredVersion, so an older installed
            // runtime counts as not found.
            bool isWebview2RuntimeInstalled = _webView2RuntimeInstaller.IsWebView2RuntimeInstalled(_webView2RuntimeInstaller.WebView2RequiredVersion);
            _log.Debug("isWebview2RuntimeInstalled: " + isWebview2RuntimeInstalled);
            return isWebview2RuntimeInstalled;
        }

        /// <summary>
        /// A missing texts file is first replaced by a generated default, so ReadTocFile always
        /// gets an existing file unless creation fails.
        /// </summary>
        public void InitTocFile()
        {
            string tocFileName = GetTocFileName();
            if (!_fileWrapper.Exists(tocFileName))
            {
                Evdanor.RegisterCreator.Components.RegisterContentManager.CreateDefaultTocFile(_log, tocFileName);
            }

            // TocFileName here
            _registerContentManager.ReadTocFile(tocFileName);
        }

        /// <summary>
        /// Returns true once a notifier exists. Before that it needs both MainWindow and
        /// Dispatcher; when either is null it returns false and a later call retries.
        /// </summary>
        public bool InitNotifier()
        {
            if (_notifier == null)
            {
                if (MainWindow != null)
                {
                    if (Dispatcher != null)
                    {
                        _notifier = new Notifier(_log, MainWindow, Dispatcher);
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        public async Task InitDatevApiSettingsAsync()
        {
            _log.Info($"InitDatevApiSettingsAsync()");

            // Authentication runs only while the Unternehmen Online demo structure is disabled.
            // Browser and mode are copied from the config just before the run, so config changes
            // made after startup take effect here.
            if (!ConfigSettings.DatevSettings.DemoModeSettings.DatevUoDemoStructureSettings.IsEnabled)
            {
                DatevUoAuth.AuthenticationBrowser = ConfigSettings.DatevSettings.AuthenticationBrowser;
                DatevUoAuth.DatevAuthenticationMode = ConfigSettings.DatevSettings.AuthenticationMode;
                await DatevUoAuth.RunAsync(DatevUoTokenFile, false);
            }
        }

    }
}
