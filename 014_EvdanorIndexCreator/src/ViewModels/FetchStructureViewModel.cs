/*
 * Backs a WPF view that fetches structures from five sources (DatevUo, DatevMyTaxes, DatevDms, the
 * PersonalAkte personnel API and Agenda) and publishes the results to the shared App object. Each
 * command starts its fetch on a thread-pool task. The DatevUo and DatevMyTaxes fetches also filter
 * consultants by license. Every successful fetch turns its data into a StructureSelection tree,
 * hands it to the App, writes it to a cache file and updates summary texts; three of the fetches
 * first mark elements missing from the previous cache as new. The single _fetchRunning flag gates
 * all five commands, and one progress bar and one blocked-consultant list are shared by all
 * fetches.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Evdanor.ApiAuthentication;
using Evdanor.Config;
using Configuration = Evdanor.Config.Configuration;
using Evdanor.Datev.OnlineAPIs;
using Evdanor.Datev.OnlineAPIs.Models.Personnel;
using Evdanor.Helper.Components.StructureGenerator;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Agenda;
using Evdanor.Models.Components;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevPersonnel;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Models.Models.Progress;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.Translation;

namespace Evdanor.IndexCreator.ViewModels;

/// <summary>
/// View model for the structure-fetch screen. Both constructors end in Init: one resolves its
/// collaborators from the running App, the other takes them as arguments.
/// </summary>
public class FetchStructureViewModel : INotifyPropertyChanged
{
    #region Fields
    /// <summary>
    /// The shared application object. It provides configuration, authentication clients, API
    /// clients and the license service, and holds the slots where each fetch publishes its
    /// structure, selection and saved structure.
    /// </summary>
    private IApp _app;
    private ILogger _log;

    /// <summary>
    /// Turns each fetched source structure into a List&lt;StructureSelection&gt; tree for the App.
    /// </summary>
    private IStructureConverter _structureConverter;
    /// <summary>
    /// Supplies the cache file path for each source and loads or saves SavedStructure files. The
    /// fetches read the previous file before overwriting it.
    /// </summary>
    private IStructureRepository _structureRepository;

    private IFileWrapper _fileWrapper;
    private IDateTimeHelper _dateTimeHelper;
    /// <summary>
    /// Localized unit words (year to second, singular and plural, plus now, yesterday and today).
    /// They are read once at construction and passed to UnixTimeStampToAge for the last-fetch age
    /// text.
    /// </summary>
    private DateTimeHelperTranslation _dateTimeHelperTranslation;
    /// <summary>
    /// Decides which fetched consultant numbers the IndexCreator license covers. Only the DatevUo
    /// and DatevMyTaxes fetches use it.
    /// </summary>
    private ILicenseCheck _licenseCheck;
    /// <summary>
    /// Builds synthetic DatevUo or DatevMyTaxes structures when the matching demo-mode setting is
    /// enabled.
    /// </summary>
    private IDemoStructureGenerator _demoStructureGenerator;
    #endregion
    #region Properties
    /// <summary>
    /// Progress text for the DatevUo fetch. It shows the authentication message, then the fetching
    /// message, and is cleared after the download or replaced by the error message on failure.
    /// </summary>
    public string FetchDatevUoStructureStatusText
    {
        get => _fetchDatevUoStructureStatusText;
        private set
        {
            _fetchDatevUoStructureStatusText = value;
            OnPropertyChanged(nameof(FetchDatevUoStructureStatusText));
        }
    }

    public ICommand FetchDatevUo { get; private set; }

    public string FetchDatevMyTaxesStructureStatusText
    {
        get => _fetchDatevMyTaxesStructureStatusText;
        private set
        {
            _fetchDatevMyTaxesStructureStatusText = value;
            OnPropertyChanged(nameof(FetchDatevMyTaxesStructureStatusText));
        }
    }

    public string FetchDatevDmsStructureStatusText
    {
        get => _fetchDatevDmsStructureStatusText;
        set
        {
            _fetchDatevDmsStructureStatusText = value;
            OnPropertyChanged(nameof(FetchDatevDmsStructureStatusText));
        }
    }

    public string FetchAgendaStructureStatusText
    {
        get => _fetchAgendaStructureStatusText;
        private set
        {
            _fetchAgendaStructureStatusText = value;
            OnPropertyChanged(nameof(FetchAgendaStructureStatusText));
        }
    }

    /// <summary>
    /// Status text for the PersonalAkte fetch. ResetViewBeforeFetch leaves it untouched, so it is
    /// only changed by the PersonalAkte fetch itself.
    /// </summary>
    public string FetchPersonalAkteStructureStatusText
    {
        get => _fetchPersonalAkteStructureStatusText;
        set
        {
            _fetchPersonalAkteStructureStatusText = value;
            OnPropertyChanged(nameof(FetchPersonalAkteStructureStatusText));
        }
    }

    public ICommand FetchDatevMyTaxes { get; private set; }
    public ICommand FetchDatevDms { get; private set; }
    public ICommand FetchAgenda { get; private set; }
    public ICommand FetchPersonalAkte { get; private set; }

    /// <summary>
    /// One bar shared by all fetches. ResetViewBeforeFetch shows it in indeterminate mode, the
    /// fetch paths switch it to determinate, and every finally block hides it.
    /// </summary>
    public ProgressBar FetchStructureProgressBar { get; } = new ProgressBar();

    /// <summary>
    /// True when the App holds a usable DatevUo selection. A fetch sets it false at its start and
    /// true after publishing, and UpdateStructureInfo recomputes it from whether the App's
    /// selection is non-empty.
    /// </summary>
    public bool DatevUoStructureAvailable
    {
        get => _datevUoStructureAvailable;
        set
        {
            _datevUoStructureAvailable = value;
            OnPropertyChanged(nameof(DatevUoStructureAvailable));
        }
    }

    public bool DatevMyTaxesStructureAvailable
    {
        get => _datevMyTaxesStructureAvailable;
        set
        {
            _datevMyTaxesStructureAvailable = value;
            OnPropertyChanged(nameof(DatevMyTaxesStructureAvailable));
        }
    }

    public bool DatevDmsStructureAvailable
    {
        get => _datevDmsStructureAvailable;
        set
        {
            _datevDmsStructureAvailable = value;
            OnPropertyChanged(nameof(DatevDmsStructureAvailable));
        }
    }

    public bool AgendaStructureAvailable
    {
        get => _agendaStructureAvailable;
        set
        {
            _agendaStructureAvailable = value;
            OnPropertyChanged(nameof(AgendaStructureAvailable));
        }
    }

    public bool PersonalAkteStructureAvailable
    {
        get => _personalAkteStructureAvailable;
        set
        {
            _personalAkteStructureAvailable = value;
            OnPropertyChanged(nameof(PersonalAkteStructureAvailable));
        }
    }

    /// <summary>
    /// Mirrors LicenseService.IsAgendaEnabled. Init copies it, and each Agenda fetch copies it
    /// again after the e-mail check.
    /// </summary>
    public bool IsAgendaAvailable
    {
        get => _isAgendaAvailable;
        set
        {
            _isAgendaAvailable = value;
            OnPropertyChanged(nameof(IsAgendaAvailable));
        }
    }

    /// <summary>
    /// Summary shown for DatevUo, normally produced by CreateStructureInfoText. It is empty when
    /// the App has no selection.
    /// </summary>
    public string DatevUoStructureInfoText
    {
        get => _datevUoStructureInfoText;
        private set
        {
            _datevUoStructureInfoText = value;
            OnPropertyChanged(nameof(DatevUoStructureInfoText));
        }
    }

    public string DatevMyTaxesStructureInfoText
    {
        get => _datevMyTaxesStructureInfoText;
        private set
        {
            _datevMyTaxesStructureInfoText = value;
            OnPropertyChanged(nameof(DatevMyTaxesStructureInfoText));
        }
    }

    public string PersonalAkteStructureInfoText
    {
        get => _personalAkteStructureInfoText;
        set
        {
            _personalAkteStructureInfoText = value;
            OnPropertyChanged(nameof(PersonalAkteStructureInfoText));
        }
    }

    public string DatevDmsStructureInfoText
    {
        get => _datevDmsStructureInfoText;
        set
        {
            _datevDmsStructureInfoText = value;
            OnPropertyChanged(nameof(DatevDmsStructureInfoText));
        }
    }

    public string AgendaStructureInfoText
    {
        get => _agendaStructureInfoText;
        private set
        {
            _agendaStructureInfoText = value;
            OnPropertyChanged(nameof(AgendaStructureInfoText));
        }
    }

    /// <summary>
    /// Blocked consultants from the most recent license check, one per line. The value is built on
    /// each read, and no PropertyChanged is raised when the list changes.
    /// </summary>
    public string LicenseErrors => string.Join("\n", _blockedConsultants);

    /// <summary>
    /// Raw results of the last fetch for each source. The App receives filtered, copied or
    /// converted structures built from these, not the fields themselves.
    /// </summary>
    DatevUoStructure _datevUoStructure;
    DatevMyTaxesStructure _datevMyTaxesStructure;
    ApiPersonnelClients _datevPersonalAkteStructure;
    DmsStructure _datevDmsStructure;
    AgendaApiUserInfo? _agendaStructure;

    string _fetchDatevUoStructureStatusText;
    string _fetchDatevMyTaxesStructureStatusText;
    string _fetchDatevDmsStructureStatusText;
    string _fetchAgendaStructureStatusText;
    string _fetchPersonalAkteStructureStatusText;
    /// <summary>
    /// Replaced through the out parameter of CheckLicenseForFetchedConsultants on every DatevUo or
    /// DatevMyTaxes fetch. It therefore reflects only the latest of those two fetches.
    /// </summary>
    List<string> _blockedConsultants = [];

    bool _datevUoStructureAvailable;
    bool _datevMyTaxesStructureAvailable;
    bool _datevDmsStructureAvailable;
    bool _agendaStructureAvailable;
    bool _personalAkteStructureAvailable;
    bool _isAgendaAvailable;

    string _datevUoStructureInfoText;
    string _datevMyTaxesStructureInfoText;
    string _personalAkteStructureInfoText;
    string _datevDmsStructureInfoText;
    string _agendaStructureInfoText;

    /// <summary>
    /// Single gate for all five commands. Every CanExecute returns its negation, and each fetch
    /// sets it before its first await and clears it in finally, so only one fetch is expected to
    /// run at a time.
    /// </summary>
    bool _fetchRunning;

    #endregion

	/// <summary>
	/// Parameterless constructor: resolves every collaborator from the running App, then runs Init.
	/// </summary>
	public FetchStructureViewModel()
    {
        //Init DependencyInjection
        InitDependencies();
        // Init needs _app and _log already assigned, because UpdateStructureInfo and the Agenda
        // license read both go through _app.
        Init();
	}
    /// <summary>
    /// Constructor for supplied collaborators. Each reference argument is checked, and a null one
    /// throws a plain Exception naming the missing interface. The date helper and its translation
    /// are still created here rather than passed in.
    /// </summary>
    public FetchStructureViewModel(IApp app, ILogger logger, IStructureConverter structureConverter, IStructureRepository structureRepo, IFileWrapper fileWrapper, ILicenseCheck licenseCheck)
    {
        _app = app ?? throw new Exception("IApp not initialized!");
		_log = logger ?? throw new Exception("ILogger not initialized!");

		_structureConverter = structureConverter ?? throw new Exception("IStructureConverter not initialized!");
		_structureRepository = structureRepo ?? throw new Exception("IStructureRepository not initialized!");

		_fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");

		_dateTimeHelper = new DateTimeHelper();
        _dateTimeHelperTranslation = new DateTimeHelperTranslation(
            LanguageSource.Instance["DateTime_Year"],
            LanguageSource.Instance["DateTime_Month"],
            LanguageSource.Instance["DateTime_Week"],
            LanguageSource.Instance["DateTime_Day"],
            LanguageSource.Instance["DateTime_Hour"],
            LanguageSource.Instance["DateTime_Minute"],
            LanguageSource.Instance["DateTime_Second"],
            LanguageSource.Instance["DateTime_Years"],
            LanguageSource.Instance["DateTime_Months"],
            LanguageSource.Instance["DateTime_Weeks"],
            LanguageSource.Instance["DateTime_Days"],
            LanguageSource.Instance["DateTime_Hours"],
            LanguageSource.Instance["DateTime_Minutes"],
            LanguageSource.Instance["DateTime_Seconds"],
            LanguageSource.Instance["DateTime_Now"],
            LanguageSource.Instance["DateTime_Yesterday"],
            LanguageSource.Instance["DateTime_Today"]
        );

        _licenseCheck = licenseCheck ?? throw new Exception("ILicenseCheck not initialized!");


        // Runs only after every field is assigned, because Init reads _app and builds commands
        // that call into the other collaborators.
        Init();
    }

    /// <summary>
    /// Creates the commands first, then fills the info texts and availability flags from any
    /// selections and saved structures the App already holds, so the view shows them before any
    /// fetch. Last, it copies the Agenda license flag.
    /// </summary>
    private void Init()
    {
        InitCommands();

        //So we can also see structure if import did not do it yet
        //But maybe also this was not done
        UpdateStructureInfo();
        IsAgendaAvailable = _app.LicenseService.IsAgendaEnabled;
    }

    /// <summary>
    /// Resolves everything from System.Windows.Application.Current, which must be the App type or
    /// the cast throws InvalidCastException. The repository is given the App's structure cache
    /// directory.
    /// </summary>
    private void InitDependencies()
    {
        _app = (App)System.Windows.Application.Current;

        _log = ((App)System.Windows.Application.Current).Logger;

        _structureConverter = new StructureConverter(_log);
        _structureRepository = new StructureRepository(_app, _log, _app.GetStructureCacheDir());

        _fileWrapper = new FileWrapper();

        _dateTimeHelper = new DateTimeHelper();
        _dateTimeHelperTranslation = new DateTimeHelperTranslation(
            LanguageSource.Instance["DateTime_Year"],
            LanguageSource.Instance["DateTime_Month"],
            LanguageSource.Instance["DateTime_Week"],
            LanguageSource.Instance["DateTime_Day"],
            LanguageSource.Instance["DateTime_Hour"],
            LanguageSource.Instance["DateTime_Minute"],
            LanguageSource.Instance["DateTime_Second"],
            LanguageSource.Instance["DateTime_Years"],
            LanguageSource.Instance["DateTime_Months"],
            LanguageSource.Instance["DateTime_Weeks"],
            LanguageSource.Instance["DateTime_Days"],
            LanguageSource.Instance["DateTime_Hours"],
            LanguageSource.Instance["DateTime_Minutes"],
            LanguageSource.Instance["DateTime_Seconds"],
            LanguageSource.Instance["DateTime_Now"],
            LanguageSource.Instance["DateTime_Yesterday"],
            LanguageSource.Instance["DateTime_Today"]
        );

        // Built from the App's IndexCreator license, so LicenseService must already be loaded when
        // this view model is created this way.
        _licenseCheck = new LicenseCheck(_log, _app.LicenseService.IndexCreatorLicense);

        _demoStructureGenerator = new DemoStructureGenerator(_log);
    }

    /// <summary>
    /// Wraps each fetch in a RelayCommand whose CanExecute is the shared !_fetchRunning test.
    /// </summary>
    private void InitCommands()
    {
        FetchDatevUo = new Evdanor.Themes.Commands.RelayCommand(ExecuteFetchDatevUo, CanExecuteFetchDatevUo);
        FetchDatevMyTaxes = new Evdanor.Themes.Commands.RelayCommand(ExecuteFetchDatevMyTaxes, CanExecuteFetchDatevMyTaxes);
        FetchDatevDms = new Evdanor.Themes.Commands.RelayCommand(ExecuteFetchDatevDms, CanExecuteFetchDatevDms);
        FetchAgenda = new Evdanor.Themes.Commands.RelayCommand(ExecuteFetchAgenda, CanExecuteFetchAgenda);
        FetchPersonalAkte = new Evdanor.Themes.Commands.RelayCommand(ExecuteFetchDatevPersonalAkte, CanExecuteFetchDatevPersonalAkte);
    }
    /// <summary>
    /// Clears only the DatevUo, DatevMyTaxes and DatevDms status texts. It shows the bar in
    /// indeterminate mode until a fetch can report real progress.
    /// </summary>
    private void ResetViewBeforeFetch()
    {

        FetchDatevUoStructureStatusText = string.Empty;
        FetchDatevMyTaxesStructureStatusText = string.Empty;
        FetchDatevDmsStructureStatusText = string.Empty;


        FetchStructureProgressBar.IsVisible = true;
        FetchStructureProgressBar.IsIndeterminate = true;
    }

    /// <summary>
    /// Fetches the DatevUo structure and keeps only licensed consultants. It then publishes
    /// structure and selection to the App, flags elements absent from the previous cache as new,
    /// writes the new cache and refreshes all summaries. Any exception puts its message into the
    /// status text, and the finally block always releases the gate and hides the bar.
    /// </summary>
    private async Task FetchDatevUoStructureAsync()
    {
        _log.Info("FetchDatevUoStructure()");
        try
        {
            // Set before any await, so CanExecute reports false for every command while this fetch
            // runs.
            _fetchRunning = true;
			DatevUoStructureAvailable = false;

			// Progress<T> captures the SynchronizationContext current at construction. This method
			// runs under Task.Run, so ProgressChanged is raised on thread-pool threads, and the
			// handler only assigns the bar value.
			Progress<ProgressModel> progress = new();
            progress.ProgressChanged += FetchDatevStructure_OnProgressChanged;

            ResetViewBeforeFetch();

            FetchDatevUoStructureStatusText = LanguageSource.Instance["SBIC_Fetch_StatusStartAuthentication"];
			// API settings are initialised even when demo mode will supply the data.
			await _app.InitDatevApiSettingsAsync();


            FetchStructureProgressBar.IsIndeterminate = false;
            FetchDatevUoStructureStatusText = LanguageSource.Instance["SBIC_Fetch_StatusFetchStructure"];

			// Both checks test the same flag, so exactly one branch assigns _datevUoStructure:
			// either a live download that fetches tokens through DatevUoAuth, or a structure
			// generated from the demo settings.
			if (_app.ConfigSettings.DatevSettings.DemoModeSettings.DatevUoDemoStructureSettings.IsEnabled == false)
			{
                _datevUoStructure = await _app.DatevOnlineApis.GetDatevUoStructureAsync(() => _app.DatevUoAuth.GetAccessTokenAsync(), progress);
            }
			if (_app.ConfigSettings.DatevSettings.DemoModeSettings.DatevUoDemoStructureSettings.IsEnabled)
			{
                var settings = _app.ConfigSettings.DatevSettings.DemoModeSettings.DatevUoDemoStructureSettings;
                _datevUoStructure = new DatevUoStructure();
                DatevUoStructure result = _demoStructureGenerator.Generate(settings);
                _datevUoStructure = result;
			}

            FetchStructureProgressBar.IsVisible = false;
            FetchDatevUoStructureStatusText = string.Empty;




            // Consultant numbers in structure order, duplicates kept. The license check returns
            // the allowed numbers and writes the rejected ones into _blockedConsultants.
            List<string> consultantNumbers = _datevUoStructure.DatevUoConsultants.Select(datevConsultant => datevConsultant.ConsultantNumber).ToList();
            //get list of licensed consultants
            List<string> licencedConsultants = _licenseCheck.CheckLicenseForFetchedConsultants(consultantNumbers, out _blockedConsultants);

            //iterate through structure and remove not licensed consultants
            DatevUoStructure licencedDatevUoStructure = new DatevUoStructure();
            // A licensed list holding exactly one entry "*" admits every consultant; otherwise a
            // consultant is kept only if its number is listed. Example: fetched 100, 200 and 300
            // with licensed [100, 300] keeps 100 and 300, while licensed ["*"] keeps all three.
            foreach (DatevUoConsultant datevConsultant in _datevUoStructure.DatevUoConsultants)
            {
                if (licencedConsultants.Contains(datevConsultant.ConsultantNumber) || (licencedConsultants.Count == 1 && licencedConsultants[0] == "*"))
                {
                    licencedDatevUoStructure.DatevUoConsultants.Add(datevConsultant);
                }
            }



            // Licensed totals are compared against fetched totals. Example: three consultants with
            // 3, 5 and 2 clients, where the second is blocked, give 5 of 10 clients and 2 of 3
            // consultants.
            int allClients = _datevUoStructure.DatevUoConsultants.Sum(datevConsultant => datevConsultant.DatevUoClients.Count);
            int limitedClients = licencedDatevUoStructure.DatevUoConsultants.Sum(datevConsultant => datevConsultant.DatevUoClients.Count);

            int allConsultants = _datevUoStructure.DatevUoConsultants.Count;
            int limitedConsultants = licencedDatevUoStructure.DatevUoConsultants.Count;

            DatevUoStructureInfoText = LanguageSource.Instance["SBIC_Fetch_FetchClientsStatusMessage", limitedClients.ToString(), allClients.ToString()];
            DatevUoStructureInfoText += LanguageSource.Instance["SBIC_Fetch_FetchConsultantsStatusMessage", limitedConsultants.ToString(), allConsultants.ToString()];

            // Every blocked consultant is listed here without a cap, unlike the DatevMyTaxes
            // fetch, which stops after eleven.
            if (_blockedConsultants.Count > 0)
            {

                DatevUoStructureInfoText += LanguageSource.Instance["SBIC_Fetch_LicenseErrorMessage"];
                foreach (string blockedConsultant in _blockedConsultants)
                {
                    DatevUoStructureInfoText += LanguageSource.Instance["SBIC_Fetch_LicenseErrorConsultantMessage", blockedConsultant];
                }
            }

            DatevUoStructureAvailable = true;
            _app.DatevUoStructure = licencedDatevUoStructure;

            // The selection is built from the licensed structure only, so blocked consultants
            // never reach the App's selection or the cache file.
            List<StructureSelection> structureSelection = _structureConverter.CreateStructureSelectionFromDatevUo(licencedDatevUoStructure);


            // Reading the old cache is optional. A missing file skips the comparison, and any load
            // or compare failure is only logged, so the fetch still publishes and saves the new
            // selection, possibly without IsNew flags.
            try
            {
                if (_fileWrapper.Exists(_structureRepository.DatevUoStructureCacheFile))
                {
                    SavedStructure savedStructure = _structureRepository.LoadFromFile(_structureRepository.DatevUoStructureCacheFile);
                    // Must run before SaveToFile below, because it compares against the file that
                    // the save overwrites.
                    CompareStructuresForNewElements(savedStructure.Structure, structureSelection);
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
            _app.DatevUoStructureSelection = structureSelection;


            // FetchedAt uses local DateTime.Now. CreateStructureInfoText later turns it into the
            // last-fetch age.
            SavedStructure cachedSavedStructure = new SavedStructure
            {
                StructureType = StructureType.DatevUo,
                FetchedAt = DateTime.Now,
                Structure = structureSelection
            };
            // The cache file and App.DatevUoSavedStructure receive the same object, so the age
            // text reads the timestamp just stored.
            _structureRepository.SaveToFile(cachedSavedStructure, _structureRepository.DatevUoStructureCacheFile);
            _app.DatevUoSavedStructure = cachedSavedStructure;

            // Rebuilds the DatevUo, DatevMyTaxes, Agenda and PersonalAkte summaries and flags from
            // the App. For DatevUo this replaces the license-detail text composed above with the
            // generic count and age summary.
            UpdateStructureInfo();
        }
        catch (Exception exception)
        {
            // Failures from authentication, download, conversion or the cache write land here.
            // DatevUoStructureAvailable keeps whatever the earlier steps left: false if the
            // download failed, true if the failure came after publishing.
            _log.Exception(exception);
            FetchDatevUoStructureStatusText = "Fehler: " + exception.Message;
        }
        finally
        {
            // Runs on success and on failure, so the commands become executable again and the bar
            // is hidden.
            _fetchRunning = false;
            FetchStructureProgressBar.IsVisible = false;
            RaiseCanExecuteChanged();
        }
    }
    /// <summary>
    /// Same pipeline as the DatevUo fetch, applied to DatevMyTaxes. Authentication through
    /// DatevMsAuth runs only in live mode, consultant numbers are deduplicated before the license
    /// check, and the blocked list in the info text is capped.
    /// </summary>
    private async Task FetchDatevMyTaxesStructureAsync()
    {
        _log.Info("FetchDatevMyTaxesStructure()");
        try
        {
            _fetchRunning = true;
            DatevMyTaxesStructureAvailable = false;



            Progress<ProgressModel> progress = new();
            progress.ProgressChanged += FetchDatevStructure_OnProgressChanged;

            ResetViewBeforeFetch();


            

            FetchDatevMyTaxesStructureStatusText = LanguageSource.Instance["SBIC_Fetch_StatusStartAuthentication"];

			if (_app.ConfigSettings.DatevSettings.DemoModeSettings.DatevMyTaxDemoStructureSettings.IsEnabled == false)
			{
                // Browser and authentication mode are copied from configuration on every fetch, so
                // changed settings apply to the next run.
                _app.DatevMsAuth.AuthenticationBrowser = _app.ConfigSettings.DatevSettings.AuthenticationBrowser;
                _app.DatevMsAuth.DatevAuthenticationMode = _app.ConfigSettings.DatevSettings.AuthenticationMode;
                await _app.DatevMsAuth.RunAsync(_app.DatevMsTokenFile, false);
                FetchDatevMyTaxesStructureStatusText = LanguageSource.Instance["SBIC_Fetch_StatusFetchStructure"];

                _datevMyTaxesStructure = await _app.DatevOnlineApis.GetDatevMeineSteuernStructureAsync(() => _app.DatevMsAuth.GetAccessTokenAsync(), progress);

                // Only the live branch switches the bar to determinate; in demo mode it stays
                // indeterminate until it is hidden below.
                FetchStructureProgressBar.IsIndeterminate = false;
            }

			if (_app.ConfigSettings.DatevSettings.DemoModeSettings.DatevMyTaxDemoStructureSettings.IsEnabled)
			{
				var settings = _app.ConfigSettings.DatevSettings.DemoModeSettings.DatevMyTaxDemoStructureSettings;
				settings.GenerateYearsAndCategories = false; //Not implemented for MyTaxes

				_datevMyTaxesStructure = new DatevMyTaxesStructure();
				DatevMyTaxesStructure result = _demoStructureGenerator.Generate(settings);
				_datevMyTaxesStructure = result;
			}


            FetchStructureProgressBar.IsVisible = false;
            FetchDatevMyTaxesStructureStatusText = string.Empty;

            //Check license
            _log.Debug("checking licensed consultants ...");
            // Unlike the DatevUo path, numbers are deduplicated here before the license check.
            List<string> consultantNumbers = GetConsultantsForMyTaxesStructure(_datevMyTaxesStructure);
            //get list of licensed consultants
            List<string> licencedConsultants = _licenseCheck.CheckLicenseForFetchedConsultants(consultantNumbers, out _blockedConsultants);

            //iterate through structure and remove not licensed consultants
            DatevMyTaxesStructure licencedDatevMyTaxesStructure = new DatevMyTaxesStructure();
            foreach (DatevMyTaxesConsultant datevConsultant in _datevMyTaxesStructure.DatevMyTaxesConsultants)
            {
                // A null licensed list keeps no consultant and leaves an empty structure instead
                // of throwing.
                if (licencedConsultants != null)
                    if (licencedConsultants.Contains(datevConsultant.ConsultantNumber) || (licencedConsultants.Count == 1 && licencedConsultants[0] == "*"))
                    {
                        licencedDatevMyTaxesStructure.DatevMyTaxesConsultants.Add(datevConsultant);
                    }
            }

            _log.Debug("processing status ...");

            // Example: consultants with 4 and 6 clients, where only the first is licensed, give
            // allClients 10 and limitedClients 4.
            int allClients = 0;
            foreach (DatevMyTaxesConsultant datevConsultant in _datevMyTaxesStructure.DatevMyTaxesConsultants)
	        {
		        allClients += datevConsultant.DatevMyTaxesClients.Count;
	        }

            int limitedClients = 0;
            foreach (DatevMyTaxesConsultant datevConsultant in licencedDatevMyTaxesStructure.DatevMyTaxesConsultants)
	        {
		        limitedClients += datevConsultant.DatevMyTaxesClients.Count;
	        }

            int allConsultants = _datevMyTaxesStructure.DatevMyTaxesConsultants.Count;
            int limitedConsultants = licencedDatevMyTaxesStructure.DatevMyTaxesConsultants.Count;

            DatevMyTaxesStructureInfoText = LanguageSource.Instance["SBIC_Fetch_FetchClientsStatusMessage", limitedClients.ToString(), allClients.ToString()];
            DatevMyTaxesStructureInfoText += LanguageSource.Instance["SBIC_Fetch_FetchConsultantsStatusMessage", limitedConsultants.ToString(), allConsultants.ToString()];

            if (_blockedConsultants.Count > 0)
            {

                DatevMyTaxesStructureInfoText += LanguageSource.Instance["SBIC_Fetch_LicenseErrorMessage"];
                // Lists at most eleven blocked consultants. The counter is checked after each
                // append, so the eleventh entry is followed by "..." and the loop stops. Example:
                // fifteen blocked show the first eleven plus "...", exactly eleven also end with
                // "...", and ten show all ten without it.
                int blockedCounter = 0;
                foreach (string blockedConsultant in _blockedConsultants)
                {
                    DatevMyTaxesStructureInfoText += LanguageSource.Instance["SBIC_Fetch_LicenseErrorConsultantMessage", blockedConsultant];
                    blockedCounter++;
                    if (blockedCounter > 10)
                    {
                        DatevMyTaxesStructureInfoText += "...";
                        break;
                    }
                }
            }
            // Set before conversion and saving, so a later failure leaves the flag true even
            // though the selection was not published.
            DatevMyTaxesStructureAvailable = true;
            _app.DatevMyTaxesStructure = licencedDatevMyTaxesStructure;

            _log.Debug("creating structure selection ...");
            // Built from the licensed structure, so blocked consultants are absent from the
            // selection and the cache.
            List<StructureSelection> structureSelection = _structureConverter.CreateStructureSelectionFromDatevMyTaxes(licencedDatevMyTaxesStructure);

            _log.Debug("comparing new  ...");
            try
            {
                // As in the DatevUo fetch, comparison failures are only logged and the new
                // selection is still published and saved.
                if (_fileWrapper.Exists(_structureRepository.DatevMyTaxesStructureCacheFile))
                {
                    SavedStructure savedStructure = _structureRepository.LoadFromFile(_structureRepository.DatevMyTaxesStructureCacheFile);
                    CompareStructuresForNewElements(savedStructure.Structure, structureSelection);
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
            _app.DatevMyTaxesStructureSelection = structureSelection;

            _log.Debug("saving structure to file ...");
            SavedStructure cachedSavedStructure = new SavedStructure
            {
                StructureType = StructureType.DatevMyTaxes,
                FetchedAt = DateTime.Now,
                Structure = structureSelection
            };
            // The cached object is also stored on the App, so the following UpdateStructureInfo
            // reports the new timestamp.
            _structureRepository.SaveToFile(cachedSavedStructure, _structureRepository.DatevMyTaxesStructureCacheFile);
            _app.DatevMyTaxesSavedStructure = cachedSavedStructure;
            _log.Debug("saved structure to file.");

            UpdateStructureInfo();
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            // The status text shows the exception message. The previous App selection and saved
            // structure stay in place, because they are only replaced after a successful download.
            FetchDatevMyTaxesStructureStatusText = "Fehler: " + exception.Message;
        }
        finally
        {
            _fetchRunning = false;
            FetchStructureProgressBar.IsVisible = false;
            RaiseCanExecuteChanged();
        }
    }



	/// <summary>
	/// Fetches the PersonalAkte client list, which has no license filter and no demo mode. It maps
	/// the list into DatevPersonnels and then follows the same convert, compare, publish and cache
	/// steps as the other DATEV fetches.
	/// </summary>
	private async Task FetchDatevPersonalAkteStructureAsync()
	{
		_log.Info("FetchDatevPersonalAkteStructureAsync()");
		try
		{
			_fetchRunning = true;
			PersonalAkteStructureAvailable = false;


			Progress<ProgressModel> progress = new();
			progress.ProgressChanged += FetchDatevStructure_OnProgressChanged;

			ResetViewBeforeFetch();


            FetchPersonalAkteStructureStatusText = LanguageSource.Instance["SBIC_Fetch_StatusStartAuthentication"];

			// Authenticates with the PersonalAkte auth client and its own token file before the
			// download.
			await _app.DatevPersonalAkteAuth.RunAsync(_app.DatevPersonalAkteTokenFile, false);
			FetchPersonalAkteStructureStatusText = LanguageSource.Instance["SBIC_Fetch_StatusFetchStructure"];

            _datevPersonalAkteStructure = await _app.DatevOnlineApis.GetDatevPersonnelClientsAsync(() => _app.DatevPersonalAkteAuth.GetAccessTokenAsync(), progress);

			// The bar is made determinate and hidden right away, because the download has already
			// finished.
			FetchStructureProgressBar.IsIndeterminate = false;

			FetchStructureProgressBar.IsVisible = false;
            FetchPersonalAkteStructureStatusText = string.Empty;

            _log.Debug("processing status ...");


            DatevPersonnels datevPersonnels = new DatevPersonnels();
            // Each API client becomes one DatevPersonnel, with client and consultant numbers
            // converted by ToString(). Order is kept, and nothing is filtered or deduplicated.
            foreach (ApiPersonnelClient curClient in _datevPersonalAkteStructure.Clients)
            {
                DatevPersonnel datevPersonel = new();
                datevPersonel.Name = curClient.Name;
                datevPersonel.ClientNumber = curClient.ClientNumber.ToString();
                datevPersonel.ConsulantNumber = curClient.ConsulantNumber.ToString();
                datevPersonel.ClientGuid = curClient.ClientGUID;
                datevPersonnels.DatevPersonnelList.Add(datevPersonel);
            }

            // Set true here, then recomputed below from the published selection, so an empty
            // client list ends up not available.
            PersonalAkteStructureAvailable = true;
			_app.DatevPersonalAkteStructure = datevPersonnels;

			_log.Debug("creating structure selection ...");
			List<StructureSelection> structureSelection = _structureConverter.CreateStructureSelectionFromDatevPersonalAkte(datevPersonnels);

			_log.Debug("comparing new  ...");
			try
			{
				if (_fileWrapper.Exists(_structureRepository.DatevPersonalAkteStructureCacheFile))
				{
					SavedStructure savedStructure = _structureRepository.LoadFromFile(_structureRepository.DatevPersonalAkteStructureCacheFile);
					CompareStructuresForNewElements(savedStructure.Structure, structureSelection);
				}
			}
			catch (Exception e)
			{
				_log.Exception(e);
			}
			_app.DatevPersonalAkteStructureSelection = structureSelection;

			_log.Debug("saving structure to file ...");
			SavedStructure cachedSavedStructure = new SavedStructure
			{
				StructureType = StructureType.DatevPersonalAkte,
				FetchedAt = DateTime.Now,
				Structure = structureSelection
			};
			_structureRepository.SaveToFile(cachedSavedStructure, _structureRepository.DatevPersonalAkteStructureCacheFile);
            _app.DatevPersonalAkteSavedStructure = cachedSavedStructure;
            _log.Debug("saved structure to file.");

            // The summary is built straight from the just-saved structure; UpdateStructureInfo
            // then rebuilds it the same way.
            PersonalAkteStructureInfoText = CreateStructureInfoText(_app.DatevPersonalAkteStructureSelection, _app.DatevPersonalAkteSavedStructure?.FetchedAt, out var personalFileAvailable);
            PersonalAkteStructureAvailable = personalFileAvailable;

            UpdateStructureInfo();
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            FetchPersonalAkteStructureStatusText = "Fehler: " + exception.Message;
            // If the App still holds a non-empty selection from an earlier fetch or load, the flag
            // is set true again, so a failed refresh does not hide that structure.
            if (_app.DatevPersonalAkteStructureSelection != null && _app.DatevPersonalAkteStructureSelection.Any())
            {
                PersonalAkteStructureAvailable = true;
            }
        }
        finally
        {
            _fetchRunning = false;
            FetchStructureProgressBar.IsVisible = false;
            RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Authenticates against Agenda, confirms the license by matching the signed-in user's e-mail,
    /// then downloads offices and clients, publishes them and writes the cache. There is no
    /// comparison with the previous cache, and errors go to the info text rather than the status
    /// text.
    /// </summary>
    private async Task FetchAgendaStructureAsync()
    {
        _log.Info("FetchAgendaStructureAsync()");
        try
        {
            _fetchRunning = true;
            AgendaStructureAvailable = false;


            Progress<ProgressModel> progress = new();
            progress.ProgressChanged += FetchAgendaStructure_OnProgressChanged;

            ResetViewBeforeFetch();


            FetchAgendaStructureStatusText = LanguageSource.Instance["SBIC_Fetch_StatusStartAuthentication"];

            await _app.AgendaAuth.RunAsync();

            //IS AGENDA ENABLED? 
            var license = _app.LicenseService;

            //check if agenda is enabled
            var isAgendaEnabled = await ConfirmAgendaLicense();
            // The check result is written into the App's license service, and IsAgendaAvailable is
            // then read back from it.
            license.IsAgendaEnabled = isAgendaEnabled;
            IsAgendaAvailable = _app.LicenseService.IsAgendaEnabled;
            // Without a confirmed license the fetch stops here. The finally block still clears the
            // gate and hides the bar, AgendaStructureAvailable stays false, and the status text
            // keeps the authentication message.
            if (!IsAgendaAvailable)
            {
                return;
            }

            _agendaStructure = await _app.AgendaAuth.GetClientsAsync();

            // The new structure shares the fetched AgendaKanzleis list; nothing is copied or
            // filtered.
            AgendaStructure licencedAgendaStructure = new AgendaStructure();
            licencedAgendaStructure.AgendaKanzleis = _agendaStructure.AgendaKanzleis;

            // Sums the clients of every office. Example: two offices with 4 and 6 clients give 10.
            int allClients = 0;
            foreach (var agendaKanzlei in _agendaStructure.AgendaKanzleis)
            {
                foreach (var _ in agendaKanzlei.AgendaClients)
                {
                    allClients++;
                }
            }

            _log.Debug("processing status ...");

            // This text and the cleared status stay visible only until UpdateStructureInfo runs at
            // the end of a successful fetch and rewrites the Agenda summary from the selection.
            AgendaStructureInfoText =
                $"{_agendaStructure.AgendaKanzleis.Count} Kanzleien verfügbar. \n  {allClients} Mandanten verfügbar.";
            FetchAgendaStructureStatusText = "";

            AgendaStructureAvailable = true;
            _app.AgendaStructure = licencedAgendaStructure;

            _log.Debug("creating structure selection ...");
            List<StructureSelection> structureSelection =
                _structureConverter.CreateStructureSelectionFromAgenda(licencedAgendaStructure);


            _app.AgendaStructureSelection = structureSelection;
            

            _log.Debug("saving structure to file ...");
            SavedStructure cachedSavedStructure = new SavedStructure
            {
                StructureType = StructureType.Agenda,
                FetchedAt = DateTime.Now,
                Structure = structureSelection
            };
            _structureRepository.SaveToFile(cachedSavedStructure, _structureRepository.AgendaStructureCacheFile);
            _app.AgendaSavedStructure = cachedSavedStructure;
            _log.Debug("saved structure to file.");

            UpdateStructureInfo();
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            // The message replaces the Agenda summary. AgendaStructureAvailable stays false unless
            // the failure came after it was set.
            AgendaStructureInfoText = "Fehler: " + exception.Message;
        }
        finally
        {
            _fetchRunning = false;
            FetchStructureProgressBar.IsVisible = false;
            RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Returns true only when the license names an Agenda e-mail and the signed-in user's e-mail
    /// contains it as a substring. string.Contains(string) compares ordinally and case-sensitively,
    /// so a value differing only in letter case gives false. A null user e-mail throws, and the
    /// caller's catch block handles that.
    /// </summary>
    private async Task<bool> ConfirmAgendaLicense()
    {
        //Check profile data for matching email addresse?
        //load profile data
        AgendaAuth mAgendaAuth = new AgendaAuth(_log);
        // The token comes from the App's Agenda auth client, which RunAsync has just
        // authenticated. The user-info request goes through a separate AgendaAuth created with the
        // same logger.
        var accessToken = await _app.AgendaAuth.GetAccessTokenAsync();
        var agendaUserInfo = mAgendaAuth.GetAgendaUserInfoAsync(accessToken);
        if (_app.LicenseService.IndexCreatorLicense.AgendaEmail != null && agendaUserInfo.Email.Contains(
                _app.LicenseService.IndexCreatorLicense.AgendaEmail))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Reads the DMS connection settings from configuration, downloads users, clients and domains
    /// from the desktop API, copies them into a new DmsStructure, then publishes it with its
    /// selection and writes the cache. It neither checks licenses nor compares with the previous
    /// cache, and it does not call UpdateStructureInfo.
    /// </summary>
    private async Task FetchDatevDmsStructureAsync()
    {
        _log.Info("FetchDatevDmsStructureAsync()");
        try
        {
            _fetchRunning = true;
            DatevDmsStructureAvailable = false;


            Progress<ProgressModel> progress = new();
            progress.ProgressChanged += FetchDatevStructure_OnProgressChanged;

            ResetViewBeforeFetch();


            FetchDatevDmsStructureStatusText = LanguageSource.Instance["SBIC_Fetch_StatusStartAuthentication"];
            //load datev dms settings


            string hostName = _app.ConfigSettings.DatevSettings.DatevDmsSettings.Hostname;
			int port = _app.ConfigSettings.DatevSettings.DatevDmsSettings.Port;
			string username = _app.ConfigSettings.DatevSettings.DatevDmsSettings.Username;
			// The stored password is decrypted by the configuration's Cryptor immediately before
			// it is placed in the API settings.
			string password = Configuration.Cryptor.DecryptPassword(_app.ConfigSettings.DatevSettings.DatevDmsSettings.Password);

            // The settings object is replaced on every fetch, so configuration edits take effect
            // on the next run. The response simulator is switched off here.
            _app.DatevDesktopApis.Settings = new(hostName, port, username, password)
            {
                Protocol = _app.ConfigSettings.DatevSettings.DatevDmsSettings.Protocol,
                UseResponseSimulator = false
            };

            _datevDmsStructure = await _app.DatevDesktopApis.DmsGetStructureAsync();

            // The status text is set and cleared back to back once the download has returned, so
            // it is barely visible.
            FetchDatevDmsStructureStatusText = LanguageSource.Instance["SBIC_Fetch_StatusFetchStructure"];

            FetchStructureProgressBar.IsIndeterminate = false;

            FetchStructureProgressBar.IsVisible = false;
            FetchDatevDmsStructureStatusText = string.Empty;

            //Check license
            _log.Debug("checking licensed consultants ...");

            // Every user, client and domain is copied without filtering. The new structure holds
            // the same item objects as the fetched one.
            DmsStructure licencedDatevDmsStructure = new DmsStructure();
            foreach (ScimDatevUser curUser in _datevDmsStructure.DatevUsers)
            {
                licencedDatevDmsStructure.DatevUsers.Add(curUser);
            }
            foreach (DmsClient curClient in _datevDmsStructure.DmsClients)
            {
                licencedDatevDmsStructure.DmsClients.Add(curClient);
            }
            foreach (DmsDomain curDomain in _datevDmsStructure.DmsDomains)
            {
                licencedDatevDmsStructure.DmsDomains.Add(curDomain);
            }

            _log.Debug("processing status ...");
            // Counts come from the fetched structure, which matches the copied one because nothing
            // is filtered.
            DatevDmsStructureInfoText = $"Users: {_datevDmsStructure.DatevUsers.Count} / Clients: {_datevDmsStructure.DmsClients.Count} / Domains: {_datevDmsStructure.DmsDomains.Count}";
            DatevDmsStructureAvailable = true;
			_app.DatevDmsStructure = licencedDatevDmsStructure;

			_log.Debug("creating structure selection ...");
			List<StructureSelection> structureSelection = _structureConverter.CreateStructureSelectionFromDatevDms(licencedDatevDmsStructure);
            _app.DatevDmsStructureSelection = structureSelection;
            

            _log.Debug("saving structure to file ...");
            SavedStructure cachedSavedStructure = new SavedStructure
            {
                StructureType = StructureType.DatevDms,
                FetchedAt = DateTime.Now,
                Structure = structureSelection
            };
            // Only the cache file receives the saved structure; no FetchedAt is handed to the App
            // on this path.
            _structureRepository.SaveToFile(cachedSavedStructure, _structureRepository.DatevDmsStructureCacheFile);
            _log.Debug("saved structure to file.");
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            FetchDatevDmsStructureStatusText = "Fehler: " + exception.Message;
        }
        finally
        {
            _fetchRunning = false;
            FetchStructureProgressBar.IsVisible = false;
            RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Recomputes the summary and availability flag of DatevUo, DatevMyTaxes, Agenda and
    /// PersonalAkte from the App's current selections and saved-structure timestamps; DatevDms is
    /// not touched. A single out variable is reused, and each flag takes the value produced by the
    /// call just before it.
    /// </summary>
    private void UpdateStructureInfo()
    {
        bool available;

        DatevUoStructureInfoText = CreateStructureInfoText(_app.DatevUoStructureSelection, _app.DatevUoSavedStructure?.FetchedAt, out available);
        DatevUoStructureAvailable = available;

        DatevMyTaxesStructureInfoText = CreateStructureInfoText(_app.DatevMyTaxesStructureSelection, _app.DatevMyTaxesSavedStructure?.FetchedAt, out available);
        DatevMyTaxesStructureAvailable = available;


        AgendaStructureInfoText = CreateAgendaStructureInfoText(_app.AgendaStructureSelection, _app.AgendaSavedStructure?.FetchedAt, out available);
        AgendaStructureAvailable = available;

        PersonalAkteStructureInfoText = CreateStructureInfoText(_app.DatevPersonalAkteStructureSelection, _app.DatevPersonalAkteSavedStructure?.FetchedAt, out available);
        PersonalAkteStructureAvailable = available;
    }

    /// <summary>
    /// Works like CreateStructureInfoText but uses its own Agenda wording and counts clients by
    /// enumerating each top-level node's Childs. Example: two top-level nodes with 4 and 6 children
    /// give 2 and 10 in the text. A null or empty selection gives an empty string and false.
    /// </summary>
    private string CreateAgendaStructureInfoText(List<StructureSelection> structureSelection, DateTime? fetchedDate, out bool structureAvailable)
    {
        string text = string.Empty;
        structureAvailable = false;


        if (structureSelection != null && structureSelection.Any()) {
            structureAvailable = true;

            int clients = 0;
            foreach (StructureSelection consultant in structureSelection)
            {
                foreach (var _ in consultant.Childs)
                {
                    clients++;
                }
            }

            _log.Debug("processing status ...");
            text = $"{structureSelection.Count} Kanzleien verfügbar. \n  {clients} Mandanten verfügbar.";


			// The age is computed from Unix timestamps of the fetch time and of now, both taken
			// from local DateTime values, and is worded with the translated units.
			if (fetchedDate != null)
			{
				ulong agendaApiSavedStructureFetchedAtTimestamp = _dateTimeHelper.DateTimeToUnixTimestamp((DateTime)fetchedDate);
				ulong nowUnixTimestamp = _dateTimeHelper.DateTimeToUnixTimestamp(DateTime.Now);
				text += "\n\nLetzter Abruf: " + _dateTimeHelper.UnixTimeStampToAge(agendaApiSavedStructureFetchedAtTimestamp, nowUnixTimestamp, _dateTimeHelperTranslation);
			}
		}


        return text;
    }
    /// <summary>
    /// Returns an empty string and false for a null or empty selection. Otherwise it counts the
    /// top-level nodes and their direct children and sets the flag true. Example: nodes with 3 and
    /// 5 children put 2 and 8 into the text. Deeper levels such as document types are not counted.
    /// </summary>
    private string CreateStructureInfoText(List<StructureSelection> structureSelection, DateTime? fetchedDate, out bool structureAvailable)
    {
        string text = string.Empty;
        structureAvailable = false;


        if (structureSelection != null && structureSelection.Any()) {
            structureAvailable = true;

            int clients = structureSelection.Sum(consultant => consultant.Childs.Count);

            text = $"{structureSelection.Count()} Berater verfügbar\n{clients} Mandanten verfügbar";
			// Without a timestamp, for example when no saved structure exists yet, the age line is
			// left out.
			if (fetchedDate != null)
			{
				ulong datevApiSavedStructureFetchedAtTimestamp = _dateTimeHelper.DateTimeToUnixTimestamp((DateTime)fetchedDate);
				ulong nowUnixTimestamp = _dateTimeHelper.DateTimeToUnixTimestamp(DateTime.Now);
				text += "\n\nLetzter Abruf: " + _dateTimeHelper.UnixTimeStampToAge(datevApiSavedStructureFetchedAtTimestamp, nowUnixTimestamp, _dateTimeHelperTranslation);
			}
		}


        return text;
    }

    /// <summary>
    /// Walks the new tree three levels deep (consultant, client, document type) and looks for each
    /// node by InternalId among the children of its matched parent in the old tree. Nodes without a
    /// match get IsNew. Flags are only ever set, never cleared, and elements that disappeared from
    /// the old tree are not reported.
    /// </summary>
    public void CompareStructuresForNewElements(List<StructureSelection> lastStructure, List<StructureSelection> newStructure)
    {
        _log.Info("CompareStructuresForNewElements()");
        foreach (StructureSelection curNewConsultant in newStructure)
        {
            var curLastConsultant = lastStructure.Find(x => x.InternalId == curNewConsultant.InternalId);
            if (curLastConsultant == null)
            {
                curNewConsultant.IsNew = true;
            }
            foreach (StructureSelection curNewClients in curNewConsultant.Childs)
            {
                // If the consultant had no match, the null-conditional lookup yields null for
                // every client and document type under it, so the whole subtree is flagged.
                // Because clients are matched only under their own consultant, a client that moved
                // to another consultant is marked new.
                var curLastClient = curLastConsultant?.Childs.Find(y => y.InternalId == curNewClients.InternalId);

                if (curLastClient == null)
                {
                    curNewClients.IsNew = true;
                }
                foreach (StructureSelection curNewDocumentType in curNewClients.Childs)
                {
                    // Example: the old tree has client K with document type D1; the new K has D1
                    // and D2. Only D2 is flagged, and a document type under an unmatched client is
                    // always flagged.
                    var curLastDocumentType = curLastClient?.Childs.Find(z => z.InternalId == curNewDocumentType.InternalId);
                    if (curLastDocumentType == null)
                    {
                        curNewDocumentType.IsNew = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects distinct consultant numbers in first-seen order. Example: 100, 200, 100 gives [100,
    /// 200]. A null number is kept once like any other value.
    /// </summary>
    private List<string> GetConsultantsForMyTaxesStructure(DatevMyTaxesStructure structure)
    {
        List<string> consultants = new List<string>();
        foreach (DatevMyTaxesConsultant datevMyTaxesConsultant in structure.DatevMyTaxesConsultants)
        {
            string consultantNumber = datevMyTaxesConsultant.ConsultantNumber;
            if (!consultants.Contains(consultantNumber))
            {
                consultants.Add(consultantNumber);
            }
        }
        return consultants;
    }

    /// <summary>
    /// Both handlers copy PercentageComplete onto the shared bar, on whatever thread
    /// Progress&lt;T&gt; raises the event.
    /// </summary>
    private void FetchDatevStructure_OnProgressChanged(object sender, ProgressModel e)
    {
        FetchStructureProgressBar.Value = e.PercentageComplete;
    }
    private void FetchAgendaStructure_OnProgressChanged(object sender, ProgressModel e)
    {
        FetchStructureProgressBar.Value = e.PercentageComplete;
    }
    /// <summary>
    /// Asks WPF to re-query every command's CanExecute. The fetches run on thread-pool threads, so
    /// the call is marshalled to the App's dispatcher with a blocking Invoke. Without a dispatcher,
    /// nothing is re-queried.
    /// </summary>
    private void RaiseCanExecuteChanged()
    {
        if (_app.Dispatcher != null)
            _app.Dispatcher.Invoke(() =>
            {
                CommandManager.InvalidateRequerySuggested();
            });
    }



    #region ICommands
    /// <summary>
    /// Each Execute starts its fetch with Task.Run and returns at once, without observing the task.
    /// Exceptions therefore have to be handled inside the fetch methods, and each one does so in
    /// its own catch block.
    /// </summary>
    private bool CanExecuteFetchDatevUo(object obj) => !_fetchRunning;
    private void ExecuteFetchDatevUo(object obj)
    {
        Task.Run(FetchDatevUoStructureAsync);
    }
    private bool CanExecuteFetchDatevMyTaxes(object obj) => !_fetchRunning;
    private void ExecuteFetchDatevMyTaxes(object obj)
    {
        Task.Run(FetchDatevMyTaxesStructureAsync);
    }
    private bool CanExecuteFetchDatevDms(object obj) => !_fetchRunning;
    private bool CanExecuteFetchAgenda(object obj) => !_fetchRunning;
    private bool CanExecuteFetchDatevPersonalAkte(object obj) => !_fetchRunning;
    private void ExecuteFetchDatevDms(object obj)
    {
        Task.Run(FetchDatevDmsStructureAsync);
    }
    private void ExecuteFetchAgenda(object obj)
    {
        Task.Run(FetchAgendaStructureAsync);
    }
    private void ExecuteFetchDatevPersonalAkte(object obj)
    {
        Task.Run(FetchDatevPersonalAkteStructureAsync);
    }
    #endregion ICommands

    #region NotifyPropertyChangedHandler
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// The property setters pass nameof explicitly, so the CallerMemberName default is not used
    /// here. The null-conditional invoke does nothing when no handler is attached.
    /// </summary>
    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion NotifyPropertyChanged
}
