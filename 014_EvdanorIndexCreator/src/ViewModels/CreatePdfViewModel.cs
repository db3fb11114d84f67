/*
 * Works out which structure types have checked register elements, shows a matching info text, and
 * on command turns each selected structure into register PDFs through the generator for that type.
 * Construction runs Init, which sets up the command objects, the selected-structure list, the view
 * texts and the settings, in that order; the create methods then read that shared state.
 * Single-file mode writes one PDF per selected structure, while the other mode first groups
 * register pages and writes one PDF per group, named after its client. Page building and PDF
 * writing run on the thread pool, while progress, status text and CreatedFiles are updated back on
 * the calling context. Each written or failed file becomes a RegisterFileInfo entry that the view
 * can open through its own command.
 */
using Evdanor.Config.Configuration;
using Evdanor.Helper.Wrapper;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Annotations;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Models.Models.Progress;
using Evdanor.RegisterCreator.Components;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.Themes.Commands;
using Evdanor.Translation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;


namespace Evdanor.IndexCreator.ViewModels;

/// <summary>
/// Implements INotifyPropertyChanged by hand; every setter raises PropertyChanged on each
/// assignment without comparing old and new values, so bindings refresh even when the same value is
/// set again.
/// </summary>
public class CreatePdfViewModel : INotifyPropertyChanged
{
    #region Dependencies

    private IApp _app;
    private ILogger _log;
    private IFileWrapper _fileWrapper;

    /// <summary>
    /// Generators are held one per structure type and are picked by StructureType in every create
    /// switch, so adding a type means adding a field, a case in each switch and a check in
    /// InitStructures.
    /// </summary>
    private IDatevRegisterPdfGenerator _datevUoRegisterPdfGenerator;
    private IDatevRegisterPdfGenerator _datevMyTaxesRegisterPdfGenerator;
    /// <summary>
    /// Agenda page building is called without a DatevSettings argument, unlike the interface-typed
    /// generators, so this one is kept under its own type.
    /// </summary>
    private AgendaRegisterPdfGenerator _agendaRegisterPdfGenerator;
    private IDatevRegisterPdfGenerator _datevPersonalAktePdfGenerator;
    private IDatevRegisterPdfGenerator _datevDmsRegisterPdfGenerator;
    private IStructureConverter _structureConverter;
    private StoragePath _storagePath;

    private ILanguageSource _languageSource;

    /// <summary>
    /// Structure types that have at least one checked element, in the fixed order MyTaxes, Uo,
    /// Agenda, PersonalAkte, Dms set by InitStructures; both create modes walk this list in that
    /// order, and it can be empty.
    /// </summary>
    private List<StructureType> _selectedStructures;
    /// <summary>
    /// Taken from the app config by InitSettings and passed unchanged to every page-building call.
    /// </summary>
    private RegisterSettings _registerSettings;
    private DatevSettings _datevSettings;

    #endregion

    private string _infoText;

    public string InfoText
    {
        get => _infoText;
        private set
        {
            _infoText = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Starts true, so a fresh view model uses single-file mode. CreatePdfCommandExecute reads only
    /// this flag, so any state where it is false runs the grouped per-client mode. The two mode
    /// setters do not update each other.
    /// </summary>
    private bool _fileSplitModeSingleFile = true;

    public bool FileSplitModeSingleFile
    {
        get => _fileSplitModeSingleFile;
        set
        {
            _fileSplitModeSingleFile = value;
            OnPropertyChanged();
        }
    }

    private bool _fileSplitModeMultiFile;

    public bool FileSplitModeMultiFile
    {
        get => _fileSplitModeMultiFile;
        set
        {
            _fileSplitModeMultiFile = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Created once and never replaced; the write steps toggle IsVisible around each PDF, and
    /// CreatePdf_OnProgressChanged sets its Value.
    /// </summary>
    public ProgressBar CreatePdfProgressBar { get; } = new();

    private string _singleFileButtonText;

    public string SingleFileButtonText
    {
        get => _singleFileButtonText;
        private set
        {
            _singleFileButtonText = value;
            OnPropertyChanged();
        }
    }

    private string _multipleFilesButtonText;

    public string MultipleFilesButtonText
    {
        get => _multipleFilesButtonText;
        private set
        {
            _multipleFilesButtonText = value;
            OnPropertyChanged();
        }
    }

    private string _createPdfStatusText;

    public string CreatePdfStatusText
    {
        get => _createPdfStatusText;
        private set
        {
            _createPdfStatusText = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Grows by one entry per attempted PDF, whether it succeeded or failed, across all runs; this
    /// class never clears it. Because it is an ObservableCollection, each Add reaches bound lists
    /// without a PropertyChanged call.
    /// </summary>
    private ObservableCollection<RegisterFileInfo> _createdFiles = new();

    public ObservableCollection<RegisterFileInfo> CreatedFiles
    {
        get => _createdFiles;
        set
        {
            _createdFiles = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Assigned in InitCommands during construction; the private setters keep them fixed
    /// afterwards.
    /// </summary>
    public ICommand CreatePdfCommand { get; private set; }
    public ICommand OpenFolderCommand { get; private set; }
    public ICommand OpenFileCommand { get; private set; }

    /// <summary>
    /// Resolves every dependency from the running application object before Init, so it works only
    /// once Application.Current is the app's App instance; otherwise the cast throws.
    /// </summary>
    public CreatePdfViewModel()
    {
        InitDependencies();
        Init();
    }

    /// <summary>
    /// Any null argument throws a plain Exception naming the missing interface before anything else
    /// is built. Both IDatevRegisterPdfGenerator parameters have the same type, so their order
    /// alone decides which becomes the Uo generator and which the MyTaxes one.
    /// </summary>
    public CreatePdfViewModel(IApp app, ILogger logger, IFileWrapper fileWrapper, IDatevRegisterPdfGenerator datevUoRegisterPdfGenerator, IDatevRegisterPdfGenerator datevMyTaxesRegisterPdfGenerator, IStructureConverter structureConverter)
    {
        _app = app ?? throw new Exception("IApp not initialized!");
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
        _datevUoRegisterPdfGenerator = datevUoRegisterPdfGenerator ?? throw new Exception("IDatevRegisterPdfGenerator not initialized!");
        _datevMyTaxesRegisterPdfGenerator = datevMyTaxesRegisterPdfGenerator ?? throw new Exception("IDatevRegisterPdfGenerator not initialized!");
        _structureConverter = structureConverter ?? throw new Exception("IStructureConverter not initialized!");

        // This constructor does not set the language source or the storage path; the Agenda,
        // Personal Akte and DMS generators are not passed in, so they are built here.
        _agendaRegisterPdfGenerator = new AgendaRegisterPdfGenerator(_log, _fileWrapper, new RegisterBarcodeGenerator(_log), _app.RegisterContentManager, LanguageSource.Instance, _app.GdPictureActivation, _app.GetLocalVersion(), _app.ConfigSettings.PdfSettings.IncludeLogo);
        _datevPersonalAktePdfGenerator = new DatevPersonalAkteRegisterPdfGenerator(_log, _fileWrapper, new RegisterBarcodeGenerator(_log), _app.RegisterContentManager, LanguageSource.Instance, _app.GdPictureActivation, _app.GetLocalVersion(), _app.ConfigSettings.PdfSettings.IncludeLogo);
        _datevDmsRegisterPdfGenerator = new DatevDmsRegisterPdfGenerator(_log, _fileWrapper, new RegisterBarcodeGenerator(_log), _app.RegisterContentManager, LanguageSource.Instance, _app.GdPictureActivation, _app.GetLocalVersion(), _app.ConfigSettings.PdfSettings.IncludeLogo);
        // Init has to come last, because InitStructures and InitView call _structureConverter and
        // read _app, which are both assigned above.
        Init();
    }

    private void InitDependencies()
    {
        _app = (App)Application.Current;
        _log = ((App)Application.Current).Logger;
        _fileWrapper = new FileWrapper();
        _languageSource = LanguageSource.Instance;

        // Each generator gets its own RegisterContentManager with the file from GetTocFileName
        // read into it. The file is therefore read five times, and no generator shares content
        // state with another.
        var contentManager1 = new RegisterContentManager(_log);
        contentManager1.ReadTocFile(_app.GetTocFileName());
        _datevUoRegisterPdfGenerator = new DatevUoRegisterPdfGenerator(_log, _fileWrapper, new RegisterBarcodeGenerator(_log), contentManager1, LanguageSource.Instance, _app.GdPictureActivation, _app.GetLocalVersion(), _app.ConfigSettings.PdfSettings.IncludeLogo);

        var contentManager2 = new RegisterContentManager(_log);
        contentManager2.ReadTocFile(_app.GetTocFileName());
        _datevMyTaxesRegisterPdfGenerator = new DatevMyTaxesRegisterPdfGenerator(_log, _fileWrapper, _languageSource, new RegisterBarcodeGenerator(_log), contentManager2, _app.GdPictureActivation, _app.GetLocalVersion(), _app.ConfigSettings.PdfSettings.IncludeLogo);

        var contentManager3 = new RegisterContentManager(_log);
        contentManager3.ReadTocFile(_app.GetTocFileName());
        _agendaRegisterPdfGenerator = new AgendaRegisterPdfGenerator(_log, _fileWrapper, new RegisterBarcodeGenerator(_log), contentManager3, _languageSource, _app.GdPictureActivation, _app.GetLocalVersion(), _app.ConfigSettings.PdfSettings.IncludeLogo);

        _structureConverter = new StructureConverter(_log);

        var contentManager4 = new RegisterContentManager(_log);
        contentManager4.ReadTocFile(_app.GetTocFileName());
        _datevPersonalAktePdfGenerator = new DatevPersonalAkteRegisterPdfGenerator(_log, _fileWrapper, new RegisterBarcodeGenerator(_log), contentManager4, LanguageSource.Instance, _app.GdPictureActivation, _app.GetLocalVersion(), _app.ConfigSettings.PdfSettings.IncludeLogo);

        var contentManager5 = new RegisterContentManager(_log);
        contentManager5.ReadTocFile(_app.GetTocFileName());
        _datevDmsRegisterPdfGenerator = new DatevDmsRegisterPdfGenerator(_log, _fileWrapper, new RegisterBarcodeGenerator(_log), contentManager5, LanguageSource.Instance, _app.GdPictureActivation, _app.GetLocalVersion(), _app.ConfigSettings.PdfSettings.IncludeLogo);

        _storagePath = new StoragePath();
    }

    /// <summary>
    /// Order matters: InitView reads the _selectedStructures list that InitStructures fills.
    /// InitSettings can come last because the settings are first used when a create command runs.
    /// </summary>
    private void Init()
    {
        InitCommands();
        InitStructures();
        InitView();
        InitSettings();
    }

    /// <summary>
    /// Each command pairs an execute handler with a can-execute handler; OpenFileCommand expects a
    /// RegisterFileInfo as its parameter.
    /// </summary>
    private void InitCommands()
    {
        CreatePdfCommand = new RelayCommand(CreatePdfCommandExecute, CreatePdfCommandCanExecute);
        OpenFolderCommand = new RelayCommand(OpenFolderCommandExecute, OpenFolderCommandCanExecute);
        OpenFileCommand = new RelayCommand(OpenFileCommandExecute, OpenFileCommandCanExecute);
    }

    /// <summary>
    /// Rebuilds the list from scratch and adds a type only when CalculateCheckedRegisterElements
    /// reports more than zero checked elements in that type's own selection. For example, with
    /// checked items only in the Uo and Dms selections, the list becomes DatevUo, DatevDms.
    /// </summary>
    private void InitStructures()
    {
        _log.Info("InitStructures()");

        _selectedStructures = [];

        if (_structureConverter.CalculateCheckedRegisterElements(_app.DatevMyTaxesStructureSelection) > 0)
        {
            _selectedStructures.Add(StructureType.DatevMyTaxes);
        }

        if (_structureConverter.CalculateCheckedRegisterElements(_app.DatevUoStructureSelection) > 0)
        {
            _selectedStructures.Add(StructureType.DatevUo);
        }

        if (_structureConverter.CalculateCheckedRegisterElements(_app.AgendaStructureSelection) > 0)
        {
            _selectedStructures.Add(StructureType.Agenda);
        }

        if (_structureConverter.CalculateCheckedRegisterElements(_app.DatevPersonalAkteStructureSelection) > 0)
        {
            _selectedStructures.Add(StructureType.DatevPersonalAkte);
        }

        if (_structureConverter.CalculateCheckedRegisterElements(_app.DatevDmsStructureSelection) > 0)
        {
            _selectedStructures.Add(StructureType.DatevDms);
        }
    }

    private void InitView()
    {
        _log.Info("InitView()");

        // Stays empty when none of the known types is selected; the last InfoText branch below
        // still passes it into the localized template.
        var messageType = string.Empty;

        // Only MyTaxes plus Uo has a combined label. Otherwise the first match in this chain wins,
        // so with Agenda and DatevDms both selected only the Agenda label is used.
        if (_selectedStructures.Contains(StructureType.DatevMyTaxes) && _selectedStructures.Contains(StructureType.DatevUo))
        {
            messageType = LanguageSource.Instance["SBIC_Create_DatevMyTaxesAndUo"];
        }
        else if (_selectedStructures.Contains(StructureType.DatevMyTaxes))
        {
            messageType = LanguageSource.Instance["SBIC_Create_DatevMeineSteuern"];
        }
        else if (_selectedStructures.Contains(StructureType.DatevUo))
        {
            messageType = LanguageSource.Instance["SBIC_Create_DatevUnternehmenOnline"];
        }
        else if (_selectedStructures.Contains(StructureType.Agenda))
        {
            messageType = LanguageSource.Instance["SBIC_Create_Agenda"];
        }
        else if (_selectedStructures.Contains(StructureType.DatevPersonalAkte))
        {
            messageType = LanguageSource.Instance["SBIC_Create_DatevPersonalAkte"];
        }
        else if (_selectedStructures.Contains(StructureType.DatevDms))
        {
            messageType = LanguageSource.Instance["SBIC_DatevDMS"];
        }

        // These checks use the overall StructureSelection, not the per-type lists. A null
        // selection is reported before the checked count is asked for.
        if (_app.StructureSelection == null)
        {
            InfoText = LanguageSource.Instance["SBIC_Error"] + "keine Struktur geladen!";
        }
        else if (_structureConverter.CalculateCheckedRegisterElements(_app.StructureSelection) == 0)
        {
            InfoText = LanguageSource.Instance["SBIC_Error"] + "keine Auswahl getroffen!";
        }
        else
        {
            InfoText = LanguageSource.Instance["SBIC_Create_CreateRegisterOf", messageType];
        }

        // The label depends on the count: exactly one selected type gets the plain single-file
        // label, while zero or several get the per-structure label. This matches
        // CreateSinglePdfAsync writing one file per type.
        SingleFileButtonText = _selectedStructures.Count == 1 ? LanguageSource.Instance["SBIC_Create_CheckboxSingleFile"] : LanguageSource.Instance["SBIC_Create_CheckboxSingleFilePerStructure"];

        _structureConverter.CalculateCheckedClients(_app.StructureSelection);
        MultipleFilesButtonText = LanguageSource.Instance["SBIC_Create_CheckboxMultipleFiles"];
    }

    /// <summary>
    /// Read once at construction. The logo file and storage path, by contrast, are fetched from the
    /// app config for every PDF through GetLogoFile and GetStoragePath.
    /// </summary>
    private void InitSettings()
    {
        _registerSettings = _app.ConfigSettings.RegisterSettings;
        _datevSettings = _app.ConfigSettings.DatevSettings;
    }

    /// <summary>
    /// Writes one PDF per selected structure type, each holding all of that type's checked pages.
    /// The calls are awaited one after another, so the progress bar and CreatedFiles deal with one
    /// file at a time.
    /// </summary>
    private async Task CreateSinglePdfAsync()
    {
        _log.Info("CreateSinglePdfAsync()");

        CreatePdfStatusText = "erstelle PDF-Datei ...";

        // Each case passes the generator, the type and the per-type selection for that structure.
        // A type outside these cases is skipped without error, unlike grouped mode, which throws.
        foreach (var curStructureType in _selectedStructures)
        {
            switch (curStructureType)
            {
                case StructureType.DatevMyTaxes:
                    await CreateDatevRegisterPdfAsync(_datevMyTaxesRegisterPdfGenerator, StructureType.DatevMyTaxes, _app.DatevMyTaxesStructureSelection);
                    break;

                case StructureType.DatevUo:
                    await CreateDatevRegisterPdfAsync(_datevUoRegisterPdfGenerator, StructureType.DatevUo, _app.DatevUoStructureSelection);
                    break;

                case StructureType.Agenda:
                    await CreateAgendaRegisterPdfAsync(_agendaRegisterPdfGenerator, StructureType.Agenda, _app.AgendaStructureSelection);
                    break;

                case StructureType.DatevPersonalAkte:
                    await CreateDatevRegisterPdfAsync(_datevPersonalAktePdfGenerator, StructureType.DatevPersonalAkte, _app.DatevPersonalAkteStructureSelection);
                    break;

                case StructureType.DatevDms:
                    await CreateDatevRegisterPdfAsync(_datevDmsRegisterPdfGenerator, StructureType.DatevDms, _app.DatevDmsStructureSelection);
                    break;
            }
        }

        CreatePdfStatusText = "PDF erstellt.";

        // Opening the file directly only makes sense when exactly one structure produced exactly
        // one file; with several structures the user picks from CreatedFiles instead. The last
        // entry of CreatedFiles is read, which is the file just created.
        if (_selectedStructures.Count == 1 && !CreatedFiles[CreatedFiles.Count - 1].HasError)
        {
            OpenPdf(CreatedFiles[CreatedFiles.Count - 1].File);
        }
    }

    /// <summary>
    /// Grouped mode: for each selected type, page building splits the checked pages into
    /// RegisterGroup entries, and each group is written as its own PDF whose name carries the
    /// group's ClientName. Unlike CreateSinglePdfAsync, this method never opens a file itself.
    /// </summary>
    private async Task CreateMultiplePdfAsync()
    {
        _log.Info("CreateMultiplePdfAsync()");

        CreatePdfStatusText = "erstelle PDF-Dateien ...";

        foreach (var curStructureType in _selectedStructures)
        {
            IEnumerable<StructureSelection> curStructureSelections;
            // Picks the per-type selection. An unlisted enum value throws
            // ArgumentOutOfRangeException and ends the whole run, including types not yet
            // processed.
            switch (curStructureType)
            {
                case StructureType.DatevMyTaxes:
                    curStructureSelections = _app.DatevMyTaxesStructureSelection;
                    break;
                case StructureType.DatevUo:
                    curStructureSelections = _app.DatevUoStructureSelection;
                    break;
                case StructureType.Agenda:
                    curStructureSelections = _app.AgendaStructureSelection;
                    break;
                case StructureType.DatevPersonalAkte:
                    curStructureSelections = _app.DatevPersonalAkteStructureSelection;
                    break;
                case StructureType.DatevDms:
                    curStructureSelections = _app.DatevDmsStructureSelection;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            List<RegisterGroup> curRegisterGroups;

            // Grouping runs on the thread pool, and ToList is called inside the lambda, so the
            // selection is enumerated there. Agenda grouping takes no DatevSettings.
            switch (curStructureType)
            {
                case StructureType.DatevMyTaxes:
                    curRegisterGroups = await Task.Run(() => _datevMyTaxesRegisterPdfGenerator.InitGroupedRegisterPages(curStructureSelections.ToList(), _registerSettings, _datevSettings));
                    break;
                case StructureType.DatevUo:
                    curRegisterGroups = await Task.Run(() => _datevUoRegisterPdfGenerator.InitGroupedRegisterPages(curStructureSelections.ToList(), _registerSettings, _datevSettings));
                    break;
                case StructureType.Agenda:
                    curRegisterGroups = await Task.Run(() => _agendaRegisterPdfGenerator.InitGroupedRegisterPages(curStructureSelections.ToList(), _registerSettings));
                    break;
                case StructureType.DatevPersonalAkte:
                    curRegisterGroups = await Task.Run(() => _datevPersonalAktePdfGenerator.InitGroupedRegisterPages(curStructureSelections.ToList(), _registerSettings, _datevSettings));
                    break;
                case StructureType.DatevDms:
                    curRegisterGroups = await Task.Run(() => _datevDmsRegisterPdfGenerator.InitGroupedRegisterPages(curStructureSelections.ToList(), _registerSettings, _datevSettings));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // One PDF per group: with three Uo groups, three page-list calls add three
            // CreatedFiles entries. Names carry a timestamp with one-second resolution, so files
            // from the same second differ only through their ClientName.
            foreach (var curRegisterGroup in curRegisterGroups)
            {
                switch (curStructureType)
                {
                    case StructureType.DatevMyTaxes:
                        await CreateDatevRegisterPdfAsync(_datevMyTaxesRegisterPdfGenerator, CreatePdfFilename(StructureType.DatevMyTaxes, GetStoragePath(), curRegisterGroup.ClientName), curRegisterGroup.RegisterPages);
                        break;

                    case StructureType.DatevUo:
                        await CreateDatevRegisterPdfAsync(_datevUoRegisterPdfGenerator, CreatePdfFilename(StructureType.DatevUo, GetStoragePath(), curRegisterGroup.ClientName), curRegisterGroup.RegisterPages);
                        break;

                    case StructureType.Agenda:
                        await CreateAgendaRegisterPdfAsync(_agendaRegisterPdfGenerator, CreatePdfFilename(StructureType.Agenda, GetStoragePath(), curRegisterGroup.ClientName), curRegisterGroup.RegisterPages);
                        break;

                    case StructureType.DatevPersonalAkte:
                        await CreateDatevRegisterPdfAsync(_datevPersonalAktePdfGenerator, CreatePdfFilename(StructureType.DatevPersonalAkte, GetStoragePath(), curRegisterGroup.ClientName), curRegisterGroup.RegisterPages);
                        break;

                    case StructureType.DatevDms:
                        await CreateDatevRegisterPdfAsync(_datevDmsRegisterPdfGenerator, CreatePdfFilename(StructureType.DatevDms, GetStoragePath(), curRegisterGroup.ClientName), curRegisterGroup.RegisterPages);
                        break;
                }
            }
        }

        CreatePdfStatusText = " PDF erstellt.";
    }

    /// <summary>
    /// Single-file step for an IDatevRegisterPdfGenerator: builds all pages for the selection on
    /// the thread pool, names the file after the distinct client numbers found in those pages, then
    /// writes the PDF and records the result in CreatedFiles.
    /// </summary>
    private async Task CreateDatevRegisterPdfAsync(IDatevRegisterPdfGenerator datevRegisterPdfGenerator, StructureType structureType, IEnumerable<StructureSelection> structure)
    {
        _log.Info("CreateDatevRegisterPdfAsync()");

        var registerPages = await Task.Run(() => datevRegisterPdfGenerator.InitRegisterPages(structure.ToList(), _registerSettings,  _datevSettings));
        // Null-safe on both the page and its ClientInfo, so missing data gives null entries that
        // Distinct merges into one. Example: numbers 100, 200, 100 become 100, 200.
        var clientIds = registerPages.Select(s => s?.ClientInfo?.ClientNumber).Distinct().ToList();

        string pdfFile;

        // Only the first distinct number decides the naming. If it is null or empty, the plain
        // type-and-timestamp name is used even when later pages carry numbers. Otherwise all
        // numbers are joined, for example DatevUo_100_200_ followed by the timestamp; a later null
        // joins as an empty segment.
        if (!string.IsNullOrEmpty(clientIds[0]))
        {
            pdfFile = CreatePdfFilename(structureType, GetStoragePath(), clientIds);
        }
        else
        {
            pdfFile = CreatePdfFilename(structureType, GetStoragePath());
        }

        // A new Progress is created for each file on the calling context, so ProgressChanged is
        // posted back there and the handler can set the bound progress bar. A fresh instance also
        // keeps handler subscriptions from piling up.
        var progress = new Progress<ProgressModel>();
        progress.ProgressChanged += CreatePdf_OnProgressChanged;

        CreatePdfProgressBar.IsVisible = true;

        // The logo path is set on the shared generator just before each CreatePdf call, so a
        // changed logo setting applies from the next file onward.
        datevRegisterPdfGenerator.LogoFile = GetLogoFile();
        var successful = await Task.Run(() => datevRegisterPdfGenerator.CreatePdf(pdfFile, registerPages, progress));

        // A false result from CreatePdf marks the entry as failed and stores the generator's
        // ErrorMessage; the progress bar is hidden only after the entry has been added.
        ShowRegisterFile(pdfFile, !successful, datevRegisterPdfGenerator.ErrorMessage);

        CreatePdfProgressBar.IsVisible = false;
    }

    /// <summary>
    /// Agenda counterpart of the single-file Datev step; its file name never includes client
    /// numbers, only the type and the timestamp.
    /// </summary>
    private async Task CreateAgendaRegisterPdfAsync(AgendaRegisterPdfGenerator agendaRegisterPdfGenerator, StructureType structureType, IEnumerable<StructureSelection> structure)
    {
        _log.Info("CreateAgendaRegisterPdfAsync()");

        var registerPages = await Task.Run(() => agendaRegisterPdfGenerator.InitRegisterPages(structure.ToList(), _registerSettings));

        var pdfFile = CreatePdfFilename(structureType, GetStoragePath());

        var progress = new Progress<ProgressModel>();
        progress.ProgressChanged += CreatePdf_OnProgressChanged;

        CreatePdfProgressBar.IsVisible = true;

        agendaRegisterPdfGenerator.LogoFile = GetLogoFile();
        var successful = await Task.Run(() => agendaRegisterPdfGenerator.CreatePdf(pdfFile, registerPages, progress));

        ShowRegisterFile(pdfFile, !successful, agendaRegisterPdfGenerator.ErrorMessage);

        CreatePdfProgressBar.IsVisible = false;
    }

    /// <summary>
    /// Used by grouped mode: the file name and pages are already decided, so this overload only
    /// runs the write step with progress, logo and result recording.
    /// </summary>
    private async Task CreateAgendaRegisterPdfAsync(AgendaRegisterPdfGenerator agendaRegisterPdfGenerator, string pdfFile, IEnumerable<RegisterPage> registerPages)
    {
        _log.Info("CreateDatevRegisterPdfAsync()");

        var progress = new Progress<ProgressModel>();
        progress.ProgressChanged += CreatePdf_OnProgressChanged;

        CreatePdfProgressBar.IsVisible = true;

        agendaRegisterPdfGenerator.LogoFile = GetLogoFile();
        var successful = await Task.Run(() => agendaRegisterPdfGenerator.CreatePdf(pdfFile, registerPages, progress));

        ShowRegisterFile(pdfFile, !successful, agendaRegisterPdfGenerator.ErrorMessage);

        CreatePdfProgressBar.IsVisible = false;
    }

    /// <summary>
    /// The same write step as the Agenda page-list overload, for any IDatevRegisterPdfGenerator.
    /// </summary>
    private async Task CreateDatevRegisterPdfAsync(IDatevRegisterPdfGenerator datevRegisterPdfGenerator, string pdfFile, IEnumerable<RegisterPage> registerPages)
    {
        _log.Info("CreateDatevRegisterPdfAsync()");

        var progress = new Progress<ProgressModel>();
        progress.ProgressChanged += CreatePdf_OnProgressChanged;

        CreatePdfProgressBar.IsVisible = true;

        datevRegisterPdfGenerator.LogoFile = GetLogoFile();
        var successful = await Task.Run(() => datevRegisterPdfGenerator.CreatePdf(pdfFile, registerPages, progress));

        ShowRegisterFile(pdfFile, !successful, datevRegisterPdfGenerator.ErrorMessage);

        CreatePdfProgressBar.IsVisible = false;
    }

    /// <summary>
    /// Builds type_client_timestamp.pdf, or type_timestamp.pdf when clientName is null, inside dir.
    /// The timestamp pattern has one-second resolution and contains no colons.
    /// </summary>
    private string CreatePdfFilename(StructureType structureType, string dir, string clientName = null)
    {
        string curFileName;
        if (clientName == null)
        {
            curFileName = $"{structureType.ToString()}_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.pdf";
        }
        else
        {
            curFileName = $"{structureType.ToString()}_{clientName}_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.pdf";
        }
        // Each invalid file-name character is replaced by an underscore, by splitting on those
        // characters and rejoining. For example, client A/B gives Agenda_A_B_ followed by the
        // timestamp. This runs on the bare name before Path.Combine, so the separators in dir are
        // kept.
        curFileName = string.Join("_", curFileName.Split(Path.GetInvalidFileNameChars()));

        return Path.Combine(dir, curFileName);
    }

    /// <summary>
    /// Overload for several client numbers, which are joined with underscores; a null list gives
    /// the plain name. Calls with only two arguments bind to the string overload, because this one
    /// has no default value.
    /// </summary>
    private string CreatePdfFilename(StructureType structureType, string dir, List<string> clientNames)
    {
        string curFileName;

        if (clientNames == null)
        {
            curFileName = $"{structureType.ToString()}_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.pdf";
        }
        else
        {
            var combineClientIds = string.Join("_", clientNames);
            curFileName = $"{structureType.ToString()}_{combineClientIds}_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.pdf";
        }

        curFileName = string.Join("_", curFileName.Split(Path.GetInvalidFileNameChars()));

        return Path.Combine(dir, curFileName);
    }

    /// <summary>
    /// Turns a write result into a CreatedFiles entry holding the full path, a display name, the
    /// error flag and the message.
    /// </summary>
    private void ShowRegisterFile(string file, bool hasErrors, string errorMessage)
    {
        var curFileName = file;

        try
        {
            // If the path can't be parsed, the empty catch keeps the full path as the display name
            // instead of failing the entry.
            curFileName = Path.GetFileName(curFileName);
        }
        catch (Exception)
        {
        }

        if (hasErrors)
        {
            // Only failures get the localized error prefix; on success the generator's message is
            // stored unchanged.
            errorMessage = LanguageSource.Instance["SBIC_Error"] + " " + errorMessage;
        }

        var createdFileInfo = new RegisterFileInfo(file, curFileName, hasErrors, errorMessage);
        // Each entry gets its own command with the same handlers as OpenFileCommand, so a failed
        // entry reports CanExecute as false when it is passed as the parameter.
        createdFileInfo.Command = new RelayCommand(OpenFileCommandExecute, OpenFileCommandCanExecute);

        CreatedFiles.Add(createdFileInfo);
    }

    /// <summary>
    /// Read on every call, so each file uses the logo path currently in the config.
    /// </summary>
    private string GetLogoFile()
    {
        return _app.ConfigSettings.PdfSettings.LogoFile;
    }

    /// <summary>
    /// Fetched for each file, so each PDF in a run is saved to the location the app reports at that
    /// moment.
    /// </summary>
    private string GetStoragePath()
    {
        return _app.GetPdfStorageLocation();
    }

    /// <summary>
    /// UseShellExecute makes the operating system open the file with its associated viewer instead
    /// of trying to start it as a program.
    /// </summary>
    private void OpenPdf(string pdfFile)
    {
        var process = new System.Diagnostics.Process();
        process.StartInfo = new System.Diagnostics.ProcessStartInfo(pdfFile)
        {
            UseShellExecute = true
        };
        process.Start();
    }

    /// <summary>
    /// Starts explorer.exe with the storage folder as its only argument, read fresh from the app.
    /// </summary>
    private void OpenFolder()
    {
        var curPath = _app.GetPdfStorageLocation();
        System.Diagnostics.Process.Start("explorer.exe", new[] { curPath });
    }

    #region Commands

    /// <summary>
    /// Enables creation as soon as a structure is loaded, even when nothing is checked.
    /// </summary>
    private bool CreatePdfCommandCanExecute(object obj)
    {
        return _app.StructureSelection != null;
    }

    /// <summary>
    /// async void because ICommand.Execute returns void; exceptions from the create methods have no
    /// awaiting caller here and are raised on the synchronization context.
    /// </summary>
    private async void CreatePdfCommandExecute(object obj)
    {
        if (FileSplitModeSingleFile)
        {
            await CreateSinglePdfAsync();
        }
        else
        {
            await CreateMultiplePdfAsync();
        }
    }

    private bool OpenFolderCommandCanExecute(object obj)
    {
        return true;
    }

    private void OpenFolderCommandExecute(object obj)
    {
        OpenFolder();
    }

    /// <summary>
    /// A null parameter disables the command; any non-null parameter must be a RegisterFileInfo, or
    /// the cast throws InvalidCastException.
    /// </summary>
    private bool OpenFileCommandCanExecute(object obj)
    {
        if (obj == null) return false;

        return !((RegisterFileInfo)obj).HasError;
    }

    /// <summary>
    /// Repeats the HasError check, so executing on a failed entry does nothing even if can-execute
    /// was not consulted first.
    /// </summary>
    private void OpenFileCommandExecute(object obj)
    {
        if (obj == null) return;

        var fileInfo = (RegisterFileInfo)obj;
        if (!fileInfo.HasError)
        {
            OpenPdf(fileInfo.File);
        }
    }

    #endregion

    /// <summary>
    /// Writes a debug log line only at multiples of ten percent, so 30 is logged and 35 is not;
    /// every report still updates the bar's Value.
    /// </summary>
    private void CreatePdf_OnProgressChanged(object sender, ProgressModel e)
    {
        if (e.PercentageComplete % 10 == 0) _log.Debug($"{e.PercentageComplete} %");
        CreatePdfProgressBar.Value = e.PercentageComplete;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName lets each setter call this without arguments and still report its own
    /// property name.
    /// </summary>
    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
