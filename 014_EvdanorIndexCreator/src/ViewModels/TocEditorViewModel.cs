/*
 * Edits the per-register table-of-contents texts of two register structures and previews them as
 * PDFs. The Uo structure pairs with StructureType.AnnualToc and TocUo. The MyTaxes structure pairs
 * with StructureType.MyTaxesToc and TocMt. Each register's markup text is split into editable
 * items that hold a Text line and an optional Desc line. The number of filled lines caps how many
 * items can be added. Saving rebuilds the markup, writes both Tocs to the config file and has the
 * RegisterContentManager re-read it. Every preview saves first, then builds register pages with
 * placeholder client data, runs the generator off the UI thread and appends the outcome to
 * CreatedFiles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models;
using Evdanor.IndexCreator.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Models.Models.Progress;
using Evdanor.RegisterCreator.Components;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.Themes.Commands;
using Evdanor.Translation;
using ToastNotifications;
using Notifier = ToastNotifications.Notifier;

namespace Evdanor.IndexCreator.ViewModels;

public class TocEditorViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Supplies the logger, RegisterContentManager, PDF storage location, notifier and PDF
    /// settings, and receives the active StructureType whenever a structure is shown.
    /// </summary>
    private IApp _app;

    private ILogger _log;

    private IFileWrapper _fileWrapper;

    private ILanguageSource _languageSource;

    /// <summary>
    /// Both Tocs are saved to this config file, which is then handed to
    /// RegisterContentManager.ReadTocFile so the manager picks up the saved texts.
    /// </summary>
    private IConfigFile<IndexCreatorTextSettings> _tocfile;

    /// <summary>
    /// One generator per structure; the preview methods pick between the two by _structureType.
    /// </summary>
    private IDatevRegisterPdfGenerator _datevMyTaxesRegisterPdfGenerator;
    private IDatevRegisterPdfGenerator _datevUoRegisterPdfGenerator;

    /// <summary>
    /// MaxLength hands this value to the view.
    /// </summary>
    private const int MAXLENGTH = 85;

    /// <summary>
    /// Once LinesCount reaches this value, VisualTracker greys out every empty Text and Desc field
    /// of the selected register.
    /// </summary>
    private const int MAXLINES = 19;

    /// <summary>
    /// Scratch buffer used by SaveTocEditor: it holds one markup chunk per item of a single
    /// register and is cleared after each register is joined.
    /// </summary>
    private List<string> _markupList = new List<string>();

    /// <summary>
    /// Internal RegisterName values, in the same order as _toc and as
    /// TocEditorContent.TocEditorRegisters; SaveTocEditor looks them up by register index, so the
    /// three lists must stay aligned.
    /// </summary>
    private List<string> _registerName = new List<string>();

    /// <summary>
    /// Register list of the structure currently shown; the InitStructure methods set it and
    /// SaveTocEditor replaces it with freshly built contents.
    /// </summary>
    private List<RegisterContent> _toc;

    /// <summary>
    /// Running counter that ExplodeMarkdownText copies into each item's Position. LoadToc numbers
    /// the items of all registers in one pass without resetting it. LoadRegisterContent resets it
    /// to 0.
    /// </summary>
    private int _pos = 0;

    private string _pdfFile;

    /// <summary>
    /// Set while the user is typing (TextChangedReloadPdfPreviewCommandExecute), so VisualTracker
    /// skips its warnings; adding or removing an item clears it again.
    /// </summary>
    private bool _changeText;

    /// <summary>
    /// Set only by the explicit preview button, so that the next single-register preview also opens
    /// the PDF in the shell; CreateSinglePdfAsyncOneRegister resets it after every run.
    /// </summary>
    private bool _pdfPreviewButtonWasPressed = false;
    // One preview at a time: previews started within the same second write the same file.
    private readonly SemaphoreSlim _pdfPreviewGate = new(1, 1);

    /// <summary>
    /// Holds one TocEditorRegister per entry of _toc, in the same order. The items shown in
    /// RegisterListItems are the same objects, so edits in the view land here directly.
    /// </summary>
    public TocEditorContent TocEditorContent { get; } = new TocEditorContent();

    /// <summary>
    /// The RegisterContent objects as LoadToc last read them; CloseTocEditor writes these back
    /// instead of the edited items.
    /// </summary>
    public List<RegisterContent> LoadUpEditorContent = new List<RegisterContent>();

    private StructureType _structureType = StructureType.MyTaxesToc;

    private bool _datevUoSelected;

    private bool _datevMtSelected;

    private List<string> _regNames;

    private string _selectedRegisterName;

    private string _toceditstorageFolder;

    private string _tocediterrorMessage;

    private string _toceditselectedFolder;

    /// <summary>
    /// Items of the selected register only; rebuilt by LoadRegisterContent on every selection, add
    /// or remove.
    /// </summary>
    private ObservableCollection<TocEditorRegisterListItem> _registerListItems = new ObservableCollection<TocEditorRegisterListItem>();

    /// <summary>
    /// Number of non-empty Text plus non-empty Desc fields in the selected register, as counted by
    /// VisualTracker.
    /// </summary>
    private int _linesCount;

    private string _linesCountWarning;

    private Notifier _notifier;

    /// <summary>
    /// One entry is appended per preview run, so the newest result is always last.
    /// </summary>
    private ObservableCollection<RegisterFileInfo> _createdFiles = new ObservableCollection<RegisterFileInfo>();

    /// <summary>
    /// Visibility of the panel that asks whether to preview all registers or only the selected one;
    /// CreatePdfCommand shows it and every preview collapses it.
    /// </summary>
    private System.Windows.Visibility _pdfDecision = System.Windows.Visibility.Collapsed;

    private string _decisionText = "Sollen alle oder nur das ausgewählte Register als Vorschau angezeigt werden?";

    private IndexCreatorTextSettings _creatorTextSettings = new IndexCreatorTextSettings();

    /// <summary>
    /// Image of the latest single-register preview; cleared when the structure is switched.
    /// </summary>
    private BitmapImage _bitmapImage;

    /// <summary>
    /// Both Toc objects are always saved together, so the structure not being edited keeps the
    /// texts it was loaded or last saved with.
    /// </summary>
    private Toc _tocUo = new Toc(StructureType.DatevUo);

    private Toc _tocMt = new Toc(StructureType.DatevMyTaxes);

    /// <summary>
    /// Pulls every dependency from Application.Current, which must be the running App. Then it runs
    /// the same Init sequence as the injecting constructor.
    /// </summary>
    public TocEditorViewModel()
    {
        this.InitDependencies();

        this.Init();
    }

    /// <summary>
    /// The constructor takes no Uo generator, so _datevUoRegisterPdfGenerator is built here from
    /// the injected dependencies.
    /// </summary>
    public TocEditorViewModel(
        IApp app,
        ILogger logger,
        IFileWrapper fileWrapper,
        ILanguageSource languageSource,
        IConfigFile<IndexCreatorTextSettings> configFile,
        IDatevRegisterPdfGenerator datevMyTaxesRegisterPdfGenerator)
    {
        // Each missing dependency throws at once, before Init can touch it.
        this._app = app ?? throw new Exception("IApp not initialized!");
        this._log = logger ?? throw new Exception("ILogger not initialized!");
        this._fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
        this._languageSource = languageSource ?? throw new Exception("ILanguageSource not initialized!");
        this._tocfile = configFile ?? throw new Exception("IConfigFile not initialized!");
        this._datevMyTaxesRegisterPdfGenerator = datevMyTaxesRegisterPdfGenerator ?? throw new Exception("IDatevRegisterPdfGenerator not initialized!");
        this._datevUoRegisterPdfGenerator = new DatevUoRegisterPdfGenerator(this._log, this._fileWrapper, new RegisterBarcodeGenerator(this._log), this._app.RegisterContentManager, this._languageSource, this._app.GdPictureActivation, this._app.GetLocalVersion(), this._app.ConfigSettings.PdfSettings.IncludeLogo);
        // Init must run last because it reads the app's content manager and, through InitView,
        // already starts the first PDF preview with the generators.
        this.Init();
    }

    public ICommand DatevUoCommand { get; private set; }

    public ICommand DatevMyTaxesCommand { get; private set; }

    public ICommand AddMarkupTextTopCommand { get; private set; }

    public ICommand AddMarkupTextBottomCommand { get; private set; }

    public ICommand RemoveMarkupTextCommand { get; private set; }

    public ICommand CreatePdfCommand { get; private set; }

    public ICommand ClosePdfPreviewCommand { get; private set; }

    public ICommand OneRegisterCommand { get; private set; }

    public ICommand TextChangedReloadPdfPreviewCommand { get; private set; }

    public ICommand AllRegisterCommand { get; private set; }

    public bool DatevUoSelected
    {
        get => this._datevUoSelected;
        set
        {
            this._datevUoSelected = value;
            this.OnPropertyChanged(nameof(this.DatevUoSelected));
        }
    }

    public bool DatevMtSelected
    {
        get => this._datevMtSelected;
        set
        {
            this._datevMtSelected = value;
            this.OnPropertyChanged(nameof(this.DatevMtSelected));
        }
    }

    public ObservableCollection<TocEditorRegisterListItem> RegisterListItems
    {
        get => this._registerListItems;
        set
        {
            this._registerListItems = value;
            this.OnPropertyChanged(nameof(this.RegisterListItems));
        }
    }

    public IndexCreatorTextSettings CreatorTextSettings
    {
        get => this._creatorTextSettings;
        set
        {
            this._creatorTextSettings = value;
            this.OnPropertyChanged(nameof(this.CreatorTextSettings));
        }
    }

    public List<string> RegName
    {
        get => this._regNames;
        set
        {
            this._regNames = value;
            this.OnPropertyChanged(nameof(this.RegName));
        }
    }

    /// <summary>
    /// Setting a register name reloads its items and starts a preview before the change
    /// notification is raised.
    /// </summary>
    public string SelectedRegisterName
    {
        get => this._selectedRegisterName;
        set
        {
            this._selectedRegisterName = value;
            this.LoadRegisterContent(this._selectedRegisterName);
            this.OnPropertyChanged(nameof(this.SelectedRegisterName));
        }
    }

    /// <summary>
    /// Every assignment runs the write-access probe, which resets or sets TocEditErrorMessage.
    /// </summary>
    public string TocEditStorageFolder
    {
        get => this._toceditstorageFolder;
        set
        {
            this._toceditstorageFolder = value;
            this.CheckWriteAccess(this._toceditstorageFolder);
            this.OnPropertyChanged(nameof(this.TocEditStorageFolder));
        }
    }

    public string TocEditErrorMessage
    {
        get => this._tocediterrorMessage;
        private set
        {
            this._tocediterrorMessage = value;
            this.OnPropertyChanged(nameof(this.TocEditErrorMessage));
            // HasErrorMessage is derived from this message, so it has to be notified here too.
            this.OnPropertyChanged(nameof(this.HasErrorMessage));
        }
    }

    public string TocEditSelectedFolder
    {
        get => this._toceditselectedFolder;
        set
        {
            this._toceditselectedFolder = value;
            // A null or empty selection leaves the storage folder, and its last access check,
            // unchanged.
            if (!string.IsNullOrEmpty(this.TocEditSelectedFolder))
            {
                this.TocEditStorageFolder = this.TocEditSelectedFolder;
            }

            this.OnPropertyChanged(nameof(this.TocEditSelectedFolder));
        }
    }

    public int LinesCount
    {
        get => this._linesCount;
        set
        {
            this._linesCount = value;
            this.OnPropertyChanged(nameof(this.LinesCount));
        }
    }

    public string LinesCountWarning
    {
        get => this._linesCountWarning;
        set
        {
            this._linesCountWarning = value;
            this.OnPropertyChanged(nameof(this.LinesCountWarning));
        }
    }

    public bool HasErrorMessage => !string.IsNullOrEmpty(this.TocEditErrorMessage);

    public int MaxLength => MAXLENGTH;

    public ObservableCollection<RegisterFileInfo> CreatedFiles
    {
        get => this._createdFiles;
        set
        {
            this._createdFiles = value;
            this.OnPropertyChanged(nameof(this.CreatedFiles));
        }
    }

    public System.Windows.Visibility PdfDecision
    {
        get => this._pdfDecision;
        set
        {
            this._pdfDecision = value;
            this.OnPropertyChanged(nameof(this.PdfDecision));
        }
    }

    public string DecisionText
    {
        get => this._decisionText;
        set
        {
            this._decisionText = value;
            this.OnPropertyChanged(nameof(this.DecisionText));
        }
    }

    public BitmapImage BitmapImage
    {
        get => this._bitmapImage;
        set
        {
            this._bitmapImage = value;
            this.OnPropertyChanged(nameof(this.BitmapImage));
        }
    }

    public Toc TocUo
    {
        get => this._tocUo;
        set
        {
            this._tocUo = value;
            this.OnPropertyChanged(nameof(this.TocUo));
        }
    }

    public Toc TocMt
    {
        get => this._tocMt;
        set
        {
            this._tocMt = value;
            this.OnPropertyChanged(nameof(this.TocMt));
        }
    }

    /// <summary>
    /// Commands are created first so that later steps can attach them. LoadXml fills TocUo and
    /// TocMt before the structure setup reads them. InitView then loads the editor, selects the
    /// first register and thereby starts the first preview.
    /// </summary>
    private void Init()
    {
        this.InitCommands();
        this.LoadXml();
        this.InitStructure();
        this.InitView();
    }

    private void InitDependencies()
    {
        // The cast throws if the current application is not App.
        this._app = (App)Application.Current;
        this._log = this._app.Logger;
        this._fileWrapper = new FileWrapper();

        this._languageSource = LanguageSource.Instance;
        this._tocfile = new ConfigFile<IndexCreatorTextSettings>(this._log, this._app.GetTocFileName());
        this._datevMyTaxesRegisterPdfGenerator = new DatevMyTaxesRegisterPdfGenerator(this._log, this._fileWrapper, this._languageSource, new RegisterBarcodeGenerator(this._log), this._app.RegisterContentManager, this._app.GdPictureActivation, this._app.GetLocalVersion(), this._app.ConfigSettings.PdfSettings.IncludeLogo);
        this._datevUoRegisterPdfGenerator = new DatevUoRegisterPdfGenerator(this._log, this._fileWrapper, new RegisterBarcodeGenerator(this._log), this._app.RegisterContentManager, LanguageSource.Instance, this._app.GdPictureActivation, this._app.GetLocalVersion(), this._app.ConfigSettings.PdfSettings.IncludeLogo);
    }

    private void InitCommands()
    {
        this.DatevUoCommand = new RelayCommand(
         this.DatevUoCommandExecute,
         this.DatevUoCommandCanExecute);

        this.DatevMyTaxesCommand = new RelayCommand(
         this.DatevMyTaxesCommandExecute,
         this.DatevMyTaxesCommandCanExecute);

        this.AddMarkupTextTopCommand = new RelayCommand(
         this.AddMarkupTextTopCommandExecute,
         this.AddMarkupTextCommandCanExecute);

        this.AddMarkupTextBottomCommand = new RelayCommand(
          this.AddMarkupTextBottomCommandExecute,
          this.AddMarkupTextCommandCanExecute);

        this.RemoveMarkupTextCommand = new RelayCommand(
          this.RemoveMarkupTextCommandExecute);

        this.CreatePdfCommand = new RelayCommand(
          this.CreatePdfCommandExecute,
          this.CreatePdfCommandCanExecute);

        this.ClosePdfPreviewCommand = new RelayCommand(
          this.ClosePdfPreviewCommandExecute);

        this.OneRegisterCommand = new RelayCommand(
            this.OneRegisterCommandExecute);

        this.TextChangedReloadPdfPreviewCommand = new RelayCommand(this.TextChangedReloadPdfPreviewCommandExecute);

        this.AllRegisterCommand = new RelayCommand(
            this.AllRegisterCommandExecute);
    }

    /// <summary>
    /// Copies both register lists from the content manager; editing then works on these lists until
    /// a save replaces them.
    /// </summary>
    private void LoadXml()
    {
        this.TocUo.RegisterToc = this._app.RegisterContentManager.GetToc(StructureType.DatevUo);
        this.TocMt.RegisterToc = this._app.RegisterContentManager.GetToc(StructureType.DatevMyTaxes);
    }

    /// <summary>
    /// Only AnnualToc and MyTaxesToc are handled; any other value leaves the structure unset.
    /// Exceptions are logged and swallowed so that construction can go on.
    /// </summary>
    private void InitStructure()
    {
        this._log.Info($"InitStructure( {this._structureType} )");
        try
        {
            switch (this._structureType)
            {
                case StructureType.AnnualToc:
                    this.InitStructureDatevUo();
                    break;
                case StructureType.MyTaxesToc:
                    this.InitStructureDatevMyTaxes();
                    break;
            }
        }
        catch (Exception ex)
        {
            this._log.Exception(ex);
        }
    }

    /// <summary>
    /// RegName receives the display names and _registerName the internal names, both in _toc order.
    /// Setting TocEditStorageFolder also runs the write-access check on the app's PDF location.
    /// </summary>
    private void InitStructureDatevUo()
    {
        this._log.Info("InitStructureDatevUo");
        this._toc = this.TocUo.RegisterToc;
        this.RegName = this._toc.Select(s => s.DisplayRegisterName).ToList();
        this._registerName = this._toc.Select(s => s.RegisterName).ToList();
        this.CreatorTextSettings.HintText = this._app.RegisterContentManager.GetHintText();

        this.TocEditStorageFolder = this._app.GetPdfStorageLocation();
    }

    private void InitStructureDatevMyTaxes()
    {
        this._log.Info("InitStructureDatevMyTaxes");
        this._toc = this.TocMt.RegisterToc;
        this.RegName = this._toc.Select(s => s.DisplayRegisterName).ToList();
        this._registerName = this._toc.Select(s => s.RegisterName).ToList();
        this.CreatorTextSettings.HintText = this._app.RegisterContentManager.GetHintText();

        this.TocEditStorageFolder = this._app.GetPdfStorageLocation();
    }

    /// <summary>
    /// _structureType is fixed to MyTaxesToc just before the check, so the editor always opens on
    /// the MyTaxes structure.
    /// </summary>
    private void InitView()
    {
        this._log.Info("InitView()");
        this._structureType = StructureType.MyTaxesToc;
        if (this._structureType.Equals(StructureType.AnnualToc))
        {
            this.ShowDatevUoStructure();
        }
        else
        {
            this.ShowDatevMyTaxesStructure();
        }
    }

    /// <summary>
    /// Probes write access by writing and then deleting a small file in the folder.
    /// Path.GetTempFileName also creates an empty file in the system temp folder; only its name is
    /// used here.
    /// </summary>
    private void CheckWriteAccess(string path)
    {
        this._log.Info($"CheckWriteAccess( path: '{path}' )");

        // Cleared first, so a successful probe removes an error left by an earlier folder.
        this.TocEditErrorMessage = string.Empty;
        try
        {
            var filepath = Path.Combine(path, Path.GetFileName(Path.GetTempFileName()));
            this._fileWrapper.WriteAllText(filepath, "sb");
            this._fileWrapper.Delete(filepath);
        }
        catch (FileNotFoundException e)
        {
            this._log.Exception(e);
            this.TocEditErrorMessage = this._languageSource["SBIC_Error_DirectoryAccessDenied"];
        }
        catch (Exception ex)
        {
            this._log.Exception(ex);
            this.TocEditErrorMessage = ex.Message;
        }
    }

    /// <summary>
    /// Rebuilds the editor registers from _toc, one TocEditorRegister per entry, each filled with
    /// the items parsed from its markup text. LoadUpEditorContent receives the same RegisterContent
    /// references as _toc.
    /// </summary>
    private void LoadToc()
    {
        this.TocEditorContent.TocEditorRegisters.Clear();
        this.LoadUpEditorContent.Clear();

        foreach (var displayRegisterName in this._toc)
        {
            var register = new TocEditorRegister(displayRegisterName.DisplayRegisterName);

            var args = this.ExplodeMarkdownText(displayRegisterName.MarkupText);
            if (args != null)
            {
                foreach (var arg in args)
                {
                    register.ListItems.Add(arg);
                }
            }

            this.TocEditorContent.TocEditorRegisters.Add(register);

            var newRegisterContent = displayRegisterName;
            this.LoadUpEditorContent.Add(newRegisterContent);
        }
    }

    /// <summary>
    /// Runs as async void from the SelectedRegisterName setter, so the preview at the end is not
    /// awaited by that setter. A name not found in _toc leaves the list empty, yet the line count
    /// and the preview still run.
    /// </summary>
    private async void LoadRegisterContent(string registerName)
    {
        this._pos = 0;
        this.RegisterListItems.Clear();

        if (this._toc.FirstOrDefault(r => r.DisplayRegisterName == registerName) != null)
        {
            for (int i = 0; i < this.TocEditorContent.TocEditorRegisters.Count(); i++)
            {
                if (this.TocEditorContent.TocEditorRegisters[i].Name == registerName)
                {
                    for (int j = 0; j < this.TocEditorContent.TocEditorRegisters[i].ListItems.Count(); j++)
                    {
                        // RegisterListItems[j] is the item just added only while the list was
                        // cleared above and a single register matches the name.
                        this.RegisterListItems.Add(this.TocEditorContent.TocEditorRegisters[i].ListItems[j]);
                        // Each item carries its own command instances; the handlers cast the
                        // command parameter to TocEditorRegisterListItem.
                        this.RegisterListItems[j].AddMarkupTextTopCommand = new RelayCommand(
                            this.AddMarkupTextTopCommandExecute,
                            this.AddMarkupTextCommandCanExecute);

                        this.RegisterListItems[j].AddMarkupTextBottomCommand = new RelayCommand(
                            this.AddMarkupTextBottomCommandExecute,
                            this.AddMarkupTextCommandCanExecute);

                        this.RegisterListItems[j].RemoveMarkupTextCommand = new RelayCommand(
                          this.RemoveMarkupTextCommandExecute);

                        this.RegisterListItems[j].TextChangedReloadPdfPreviewCommand = new RelayCommand(
                            this.TextChangedReloadPdfPreviewCommandExecute);

                        // Only the last item shows the extra button box, so a register with three
                        // items shows it on index 2 alone.
                        if (j == this.TocEditorContent.TocEditorRegisters[i].ListItems.Count() - 1)
                        {
                            this.RegisterListItems[j].LastButtonBox = Visibility.Visible;
                            this.RegisterListItems[j].LastButton = Visibility.Visible;
                        }
                        else
                        {
                            this.RegisterListItems[j].LastButtonBox = Visibility.Collapsed;
                            this.RegisterListItems[j].LastButton = Visibility.Collapsed;
                        }
                    }
                }
            }
            // Writes the displayed items back by index; as these are the same objects, each
            // register keeps its own item references.
            for (int i = 0; i < this.TocEditorContent.TocEditorRegisters.Count(); i++)
            {
                if (this.TocEditorContent.TocEditorRegisters[i].Name == registerName)
                {
                    for (int j = 0; j < this.RegisterListItems.Count(); j++)
                    {
                        this.TocEditorContent.TocEditorRegisters[i].ListItems[j] = this.RegisterListItems[j];
                    }
                }
            }
        }
        this.VisualTracker(registerName);
        await this.CreateSinglePdfAsyncOneRegister();
    }

    /// <summary>
    /// Counts the filled lines of the named register, warns as the limit nears and greys out empty
    /// fields once MAXLINES is reached. Example: three items, one with Text and Desc and two with
    /// Text only, give LinesCount 4. The loops index RegisterListItems with the register's item
    /// count, so RegisterListItems must hold that register's items.
    /// </summary>
    private void VisualTracker(string registerName)
    {
        this.LinesCount = 0;
        for (int i = 0; i < this.TocEditorContent.TocEditorRegisters.Count(); i++)
        {
            if (this.TocEditorContent.TocEditorRegisters[i].Name == registerName)
            {
                for (int j = 0; j < this.TocEditorContent.TocEditorRegisters[i].ListItems.Count(); j++)
                {
                    if (!string.IsNullOrEmpty(this.RegisterListItems[j].Text))
                    {
                        this.LinesCount++;
                    }
                    if (!string.IsNullOrEmpty(this.RegisterListItems[j].Desc))
                    {
                        this.LinesCount++;
                    }
                }

                // 18 or more lines give the "no more blocks" warning and 16 or 17 give the "one
                // more block" warning. Neither is shown while the user is typing.
                if (this.LinesCount > 17 && !this._changeText)
                {
                    this.LinesCountWarning = "Es kann kein weiterer Textblock hinzugefügt werden!";
                    this._notifier = this._app.Notifier.Show(NotificationType.Warning, this.LinesCountWarning, 30, 100, 3);
                }
                else if (this.LinesCount > 15 && !this._changeText)
                {
                    this.LinesCountWarning = "Es gibt nur noch Platz für einen weiteren Textblock!";
                    this._notifier = this._app.Notifier.Show(NotificationType.Warning, this.LinesCountWarning, 30, 100, 3);
                }

                for (int j = 0; j < this.TocEditorContent.TocEditorRegisters[i].ListItems.Count(); j++)
                {
                    // At 19 or more lines an empty Text field gets ListItemTextEdit set, a grey
                    // brush and an arrow cursor. Filled fields, and every field below 19 lines,
                    // get the white brush and the I-beam cursor.
                    if (this.LinesCount >= MAXLINES && string.IsNullOrEmpty(this.RegisterListItems[j].Text))
                    {
                        this.RegisterListItems[j].ListItemTextEdit = true;
                        var brushConverter = new BrushConverter();
                        this.RegisterListItems[j].BrushesText = (SolidColorBrush)brushConverter.ConvertFrom("#888888");
                        this.RegisterListItems[j].CursorText = Cursors.Arrow;
                    }
                    else
                    {
                        this.RegisterListItems[j].ListItemTextEdit = false;
                        var brushConverter = new BrushConverter();
                        this.RegisterListItems[j].BrushesText = (SolidColorBrush)brushConverter.ConvertFrom("#FFFFFF");
                        this.RegisterListItems[j].CursorText = Cursors.IBeam;
                    }

                    if (this.LinesCount >= MAXLINES && string.IsNullOrEmpty(this.RegisterListItems[j].Desc))
                    {
                        this.RegisterListItems[j].ListItemDescEdit = true;
                        var brushConverter = new BrushConverter();
                        this.RegisterListItems[j].BrushesDesc = (SolidColorBrush)brushConverter.ConvertFrom("#888888");
                        this.RegisterListItems[j].CursorDesc = Cursors.Arrow;
                    }
                    else
                    {
                        this.RegisterListItems[j].ListItemDescEdit = false;
                        var brushConverter = new BrushConverter();
                        this.RegisterListItems[j].BrushesDesc = (SolidColorBrush)brushConverter.ConvertFrom("#FFFFFF");
                        this.RegisterListItems[j].CursorDesc = Cursors.IBeam;
                    }
                }
            }
        }
    }

    /// <summary>
    /// _structureType and the app's StructureType are assigned only after the first register is
    /// selected, so the preview that the selection starts uses the value set by the caller.
    /// RegName[0] throws on a structure without registers.
    /// </summary>
    private void ShowDatevUoStructure()
    {
        this._log.Info("ShowDatevUoStructure()");

        this.DatevUoSelected = true;
        this.DatevMtSelected = false;

        this.InitStructureDatevUo();

        this.LoadToc();
        this.SelectedRegisterName = this.RegName[0];

        this._app.StructureType = this._structureType = StructureType.AnnualToc;
    }

    private void ShowDatevMyTaxesStructure()
    {
        this._log.Info("ShowDatevMyTaxesStructure()");

        this.DatevUoSelected = false;
        this.DatevMtSelected = true;

        this.InitStructureDatevMyTaxes();

        this.LoadToc();
        this.SelectedRegisterName = this.RegName[0];

        this._app.StructureType = this._structureType = StructureType.MyTaxesToc;
    }

    /// <summary>
    /// Refused at 18 or more lines, the same limit AddMarkupTextCommandCanExecute uses. The new
    /// empty item goes directly before the clicked one; IndexOf returns -1 for an item that is not
    /// in the list, and Insert at -1 throws.
    /// </summary>
    private void AddMarkupTextEntryTop(TocEditorRegisterListItem listItem)
    {
        if (this.LinesCount < 18 && this.SelectedRegisterName != null)
        {
            var newListItem = new TocEditorRegisterListItem();

            this._pos++;
            // Cleared so that the reload below shows line-count warnings again.
            this._changeText = false;

            for (int i = 0; i < this.TocEditorContent.TocEditorRegisters.Count(); i++)
            {
                if (this.TocEditorContent.TocEditorRegisters[i].Name == this.SelectedRegisterName)
                {
                    this.TocEditorContent.TocEditorRegisters[i].ListItems.Insert(this.TocEditorContent.TocEditorRegisters[i].ListItems.IndexOf(listItem), newListItem);
                }
            }

            this.LoadRegisterContent(this.SelectedRegisterName);
        }
    }

    /// <summary>
    /// Same as AddMarkupTextEntryTop, but the new item goes directly after the clicked one; an item
    /// that is not found gives index 0, so the new item lands at the top.
    /// </summary>
    private void AddMarkupTextEntryBottom(TocEditorRegisterListItem listItem)
    {
        if (this.LinesCount < 18 && this.SelectedRegisterName != null)
        {
            var newListItem = new TocEditorRegisterListItem();

            this._pos++;
            this._changeText = false;

            for (int i = 0; i < this.TocEditorContent.TocEditorRegisters.Count(); i++)
            {
                if (this.TocEditorContent.TocEditorRegisters[i].Name == this.SelectedRegisterName)
                {
                    this.TocEditorContent.TocEditorRegisters[i].ListItems.Insert(this.TocEditorContent.TocEditorRegisters[i].ListItems.IndexOf(listItem) + 1, newListItem);
                }
            }

            this.LoadRegisterContent(this.SelectedRegisterName);
        }
    }

    /// <summary>
    /// An item is removed only while more than one is shown, so every register keeps at least one
    /// row. The register is reloaded in either case.
    /// </summary>
    private void RemoveMarkupTextEntry(TocEditorRegisterListItem listItem)
    {
        if (this.SelectedRegisterName != null)
        {
            if (this.RegisterListItems.Count() > 1)
            {
                this._changeText = false;

                for (int i = 0; i < this.TocEditorContent.TocEditorRegisters.Count(); i++)
                {
                    if (this.TocEditorContent.TocEditorRegisters[i].Name == this.SelectedRegisterName)
                    {
                        this.TocEditorContent.TocEditorRegisters[i].ListItems.RemoveAt(this.TocEditorContent.TocEditorRegisters[i].ListItems.IndexOf(listItem));
                    }
                }

                this._pos--;
            }

            this.LoadRegisterContent(this.SelectedRegisterName);
        }
    }

    /// <summary>
    /// Splits markup on '\n' into items. A line wrapped in asterisks becomes the Desc of the item
    /// before it, a leading "- " becomes "• ", and empty lines are skipped. Example: "-
    /// Rent\n*monthly*\n- Tax" gives two items: "• Rent" with Desc "monthly", and "• Tax".
    /// </summary>
    private List<TocEditorRegisterListItem> ExplodeMarkdownText(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            var result = new List<TocEditorRegisterListItem>();
            var listItem = text.Split('\n');
            foreach (var item in listItem)
            {
                TocEditorRegisterListItem evdanorContent = new TocEditorRegisterListItem();
                var newItem = item;
                if (!string.IsNullOrEmpty(newItem))
                {
                    // A lone "*" is at most one character long and is therefore kept as text. A
                    // description line expects an earlier text line; with an empty result, Last()
                    // throws.
                    if (newItem.Length > 1 && newItem.StartsWith("*") && newItem.EndsWith("*"))
                    {
                        newItem = newItem.Substring(1, newItem.Length - 2);
                        result.Last().Desc = newItem;
                    }
                    else
                    {
                        text = newItem;
                        if (text.StartsWith("- "))
                            text = "• " + text.Substring(2);

                        evdanorContent.Text = text;

                    }

                    // A description line leaves this new item empty, so it is not added and takes
                    // no position.
                    if (!string.IsNullOrEmpty(evdanorContent.Text) || !string.IsNullOrEmpty(evdanorContent.Desc))
                    {
                        evdanorContent.Position = this._pos;
                        this._pos++;
                        result.Add(evdanorContent);
                    }
                }
            }

            return result;
        }
        else
        {
            // Empty or null markup gives one blank item, so every register shows at least one
            // editable row.
            var result = new List<TocEditorRegisterListItem>();
            var evdanorContent = new TocEditorRegisterListItem();
            this._pos++;
            result.Add(evdanorContent);
            return result;
        }
    }

    /// <summary>
    /// Saves nothing when the selected register shows no items. Otherwise it puts the
    /// RegisterContent list captured by the last LoadToc back into the current Toc, so the file
    /// gets the texts as they were when the structure was last loaded, even after previews saved
    /// edits.
    /// </summary>
    public void CloseTocEditor()
    {
        this._log.Info($"CloseTocEditor()");

        if (this.RegisterListItems.Count > 0)
        {
            var result = new IndexCreatorTextSettings();
            result.HintText = this.CreatorTextSettings.HintText;


            this._toc = this.LoadUpEditorContent;

            if (this._structureType == StructureType.AnnualToc)
            {
                this.TocUo.RegisterToc = this.LoadUpEditorContent;
            }
            else if (this._structureType == StructureType.MyTaxesToc)
            {
                this.TocMt.RegisterToc = this.LoadUpEditorContent;
            }

            result.RegisterToc.Add(this.TocUo);
            result.RegisterToc.Add(this.TocMt);

            this._tocfile.Save(result);
            this._app.RegisterContentManager.ReadTocFile(this._tocfile);
        }
    }

    /// <summary>
    /// Rebuilds the markup of every register from its editor items and saves both Tocs, replacing
    /// the current structure's list. Nothing is saved while the selected register shows no items.
    /// </summary>
    public void SaveTocEditor()
    {
        this._log.Info($"SaveTocEditor()");

        if (this.RegisterListItems.Count > 0)
        {
            List<RegisterContent> registerContents = new List<RegisterContent>();

            IndexCreatorTextSettings result = new IndexCreatorTextSettings();
            result.HintText = this.CreatorTextSettings.HintText;

            for (int i = 0; i < this.TocEditorContent.TocEditorRegisters.Count(); i++)
            {
                var totalText = string.Empty;

                for (int j = 0; j < this.TocEditorContent.TocEditorRegisters[i].ListItems.Count(); j++)
                {
                    // Each chunk starts as "\n", and every piece is inserted before that final
                    // newline. Example: Text "Rent" and Desc "monthly" give "- Rent\n*monthly*\n";
                    // Desc "x" alone gives "- \n*x*\n".
                    string text = "\n";
                    if (!string.IsNullOrEmpty(this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Text))
                    {
                        // Adds a bullet to the item itself, so the edited text visibly gains "• ";
                        // every "•" in the text is then written as "-".
                        if (!this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Text!.Contains("•"))
                            this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Text = "• " + this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Text;
                        text = text.Insert(text.LastIndexOf('\n'), this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Text.Replace("•", "-"));
                    }

                    if (!string.IsNullOrEmpty(this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Desc))
                    {
                        text = text.Insert(text.LastIndexOf('\n'), (string.IsNullOrEmpty(this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Text) ? "- " : string.Empty) + "\n*" + this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Desc + "*");
                    }

                    // An item without Text and without Desc is saved as a bare "- " line, which
                    // ExplodeMarkdownText later reloads as an item whose Text is just "• ".
                    if (string.IsNullOrEmpty(this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Text) && string.IsNullOrEmpty(this.TocEditorContent.TocEditorRegisters[i].ListItems[j].Desc))
                    {
                        text = "- \n";
                    }
                    this._markupList.Add(text);
                }

                foreach (var item in this._markupList)
                {
                    totalText += item;
                }

                // Pairs editor register i with _registerName[i], which relies on both following
                // the order of _toc.
                registerContents.Add(new RegisterContent(this._registerName[i], this.TocEditorContent.TocEditorRegisters[i].Name, totalText));

                this._markupList.Clear();
            }

            this._toc = registerContents;

            if (this._structureType == StructureType.AnnualToc)
            {
                this.TocUo.RegisterToc = registerContents;
            }
            else if (this._structureType == StructureType.MyTaxesToc)
            {
                this.TocMt.RegisterToc = registerContents;
            }

            result.RegisterToc.Add(this.TocUo);
            result.RegisterToc.Add(this.TocMt);

            this._tocfile.Save(result);
            this._app.RegisterContentManager.ReadTocFile(this._tocfile);
        }
    }

    /// <summary>
    /// Writes a preview of every register of the current structure to a new timestamped file in the
    /// app's PDF storage location. It opens the file in the shell when it was created without
    /// error.
    /// </summary>
    private async Task CreateSinglePdfAsyncAllRegister()
    {
        this._log.Info("CreatSinglePdfAsync()");

        this._pdfFile = this.CreatePdfFilename(this._structureType, this._app.GetPdfStorageLocation());

        if (this._structureType == StructureType.MyTaxesToc)
        {
            // MyTaxes
            await this.PdfPreviewAllRegister(this._datevMyTaxesRegisterPdfGenerator, this._pdfFile);
        }
        else if (this._structureType == StructureType.AnnualToc)
        {
            // DatevUo
            await this.PdfPreviewAllRegister(this._datevUoRegisterPdfGenerator, this._pdfFile);
        }

        // Looks at the last file in CreatedFiles. ShowRegisterFile adds files to the end, so
        // this is the result of the latest preview.
        if (!this.CreatedFiles.Last().HasError)
        {
            Process.Start(new ProcessStartInfo(this._pdfFile) { UseShellExecute = true });
        }

        this.PdfDecision = System.Windows.Visibility.Collapsed;
    }

    /// <summary>
    /// Previews only the selected register and sets BitmapImage from that file. The file is opened
    /// in the shell only when the preview button started this run.
    /// </summary>
    private async Task CreateSinglePdfAsyncOneRegister()
    {
        this._log.Info("CreatSinglePdfAsync()");

        this._pdfFile = this.CreatePdfFilename(this._structureType, this._app.GetPdfStorageLocation());

        if (this._structureType == StructureType.MyTaxesToc)
        {
            // MyTaxes
            await this.PdfPreviewOneRegister(this._datevMyTaxesRegisterPdfGenerator, this._pdfFile);
        }
        else if (this._structureType == StructureType.AnnualToc)
        {
            // DatevUo
            await this.PdfPreviewOneRegister(this._datevUoRegisterPdfGenerator, this._pdfFile);
        }

        this.BitmapImage = DynamicLivePDFPreview.CreatePdfPreview(this._pdfFile);

        if (!this.CreatedFiles.Last().HasError && this._pdfPreviewButtonWasPressed)
        {
            Process.Start(new ProcessStartInfo(this._pdfFile) { UseShellExecute = true });
        }
        this._pdfPreviewButtonWasPressed = false;
        this.PdfDecision = System.Windows.Visibility.Collapsed;
    }

    /// <summary>
    /// Example: MyTaxesToc with no client name gives "MyTaxesToc_yyyy-MM-dd_HH-mm-ss.pdf" filled
    /// with the current local time, combined with dir. A client name is inserted before the
    /// timestamp.
    /// </summary>
    private string CreatePdfFilename(StructureType structureType, string dir, string? clientname = null)
    {
        string filename;
        if (clientname == null)
        {
            filename = $"{structureType.ToString()}_{DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")}.pdf";
        }
        else
        {
            filename = $"{structureType.ToString()}_{clientname}_{DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")}.pdf";
        }

        return Path.Combine(dir, filename);
    }

    /// <summary>
    /// Saves first, so TocUo and TocMt hold the current editor text. It then builds one page per
    /// register: Uo pages get ContentWithTitles with placeholder client labels and values, MyTaxes
    /// pages get a markdown ContentListTextBox. All pages share one ClientInfo.
    /// </summary>
    private async Task PdfPreviewAllRegister(IDatevRegisterPdfGenerator datevRegisterPdfGenerator, string pdfFile)
    {
        this._log.Info("CreateDatevRegisterPdfAsync()");

        this.SaveTocEditor();

        List<RegisterPage> registerPages = new List<RegisterPage>();

        ClientInfo clientInfo = new ClientInfo()
        {
            Position = PagePosition.CenterCenter,
            ClientName = "DefaultName",
            ClientNameLabel = "DefaultNameLabel",
            ClientNumber = "DefaultNumber",
            ClientNumberLabel = "DefaultNumberLabel",
        };

        if (this._structureType == StructureType.AnnualToc)
        {
            foreach (var item in this.TocUo.RegisterToc)
            {
                registerPages.Add(new RegisterPage());
            }

            for (int i = 0; i < this.TocUo.RegisterToc.Count(); i++)
            {
                ContentWithTitles contentWithTitles = new ContentWithTitles();

                registerPages[i].Title = this.TocUo.RegisterToc[i].DisplayRegisterName;
                contentWithTitles.Text = this.TocUo.RegisterToc[i].MarkupText;
                contentWithTitles.Label1 = "Mandantennr.: ";
                contentWithTitles.Label2 = "Mandant: ";
                contentWithTitles.Value1 = "0";
                contentWithTitles.Value2 = "Max Mustermann";

                registerPages[i].TableOfContents = contentWithTitles;
                registerPages[i].HintText = this.CreatorTextSettings.HintText;
                // The barcode value is the structure prefix followed by the register's internal
                // RegisterName.
                registerPages[i].BarcodeValue = "#evdanor#0#" + this.TocUo.RegisterToc[i].RegisterName;
                registerPages[i].ClientInfo = clientInfo;
            }
        }
        else if (this._structureType == StructureType.MyTaxesToc)
        {
            foreach (var item in this.TocMt.RegisterToc)
            {
                registerPages.Add(new RegisterPage());
            }

            for (int i = 0; i < this.TocMt.RegisterToc.Count(); i++)
            {
                ContentListTextBox contentListTextBox = new ContentListTextBox();

                registerPages[i].Title = this.TocMt.RegisterToc[i].DisplayRegisterName;
                contentListTextBox.Text = this.TocMt.RegisterToc[i].MarkupText;
                contentListTextBox.IsMarkDown = true;

                registerPages[i].TableOfContents = contentListTextBox;
                registerPages[i].HintText = this.CreatorTextSettings.HintText;
                registerPages[i].BarcodeValue = "#meinesteuer#0#" + this.TocMt.RegisterToc[i].RegisterName;
                registerPages[i].ClientInfo = clientInfo;
            }
        }

        datevRegisterPdfGenerator.LogoFile = this._app.ConfigSettings.PdfSettings.LogoFile;
        var progress = new Progress<ProgressModel>();
        // The generator runs on the thread pool. The await resumes on the UI context, so
        // ShowRegisterFile can add to the bound CreatedFiles collection.
        var result = await Task.Run(() => datevRegisterPdfGenerator.CreatePdf(pdfFile, registerPages, progress));

        // CreatePdf returns true on success, so its negation marks the entry as an error together
        // with the generator's message.
        this.ShowRegisterFile(pdfFile, !result, datevRegisterPdfGenerator.ErrorMessage);
        registerPages.Clear();
    }

    /// <summary>
    /// Builds a single page for the register whose display name matches SelectedRegisterName. With
    /// no match, the page gets an empty content object. Here the barcode suffix is the selected
    /// display name.
    /// </summary>
    private async Task PdfPreviewOneRegister(IDatevRegisterPdfGenerator datevRegisterPdfGenerator, string pdfFile)
    {
        this._log.Info("CreateDatevRegisterPdfAsync()");

        this.SaveTocEditor();

        List<RegisterPage> registerPages = new List<RegisterPage>();

        ClientInfo clientInfo = new ClientInfo();

        BarcodeInformation barcodeInformation = new BarcodeInformation();

        if (this._structureType == StructureType.AnnualToc)
        {
            barcodeInformation.StructureType = StructureType.AnnualToc;
        }
        else if (this._structureType == StructureType.MyTaxesToc)
        {
            barcodeInformation.StructureType = StructureType.MyTaxesToc;
        }

        barcodeInformation.Category = "";
        barcodeInformation.SubCategory = "";
        barcodeInformation.ClientId = "0";

        clientInfo.Position = PagePosition.CenterCenter;
        clientInfo.ClientName = "DefaultName";
        clientInfo.ClientNameLabel = "DefaultNameLabel";
        clientInfo.ClientNumber = "DefaultNumber";
        clientInfo.ClientNumberLabel = "DefaultNumberLabel";

        registerPages.Add(new RegisterPage());

        if (this._structureType == StructureType.AnnualToc)
        {
            ContentWithTitles contentWithTitles = new ContentWithTitles();
            for (int i = 0; i < this.TocUo.RegisterToc.Count(); i++)
            {
                if (this.TocUo.RegisterToc[i].DisplayRegisterName == this.SelectedRegisterName)
                {
                    contentWithTitles.Text = this.TocUo.RegisterToc[i].MarkupText;
                    contentWithTitles.Label1 = "Mandantennr.: ";
                    contentWithTitles.Label2 = "Mandant: ";
                    contentWithTitles.Value1 = "0";
                    contentWithTitles.Value2 = "Max Mustermann";
                }
            }
            registerPages[0].TableOfContents = contentWithTitles;
        }
        else if (this._structureType == StructureType.MyTaxesToc)
        {
            ContentListTextBox contentListTextBox = new ContentListTextBox();
            for (int i = 0; i < this.TocMt.RegisterToc.Count(); i++)
            {
                if (this.TocMt.RegisterToc[i].DisplayRegisterName == this.SelectedRegisterName)
                {
                    contentListTextBox.Text = this.TocMt.RegisterToc[i].MarkupText;
                    contentListTextBox.IsMarkDown = true;
                }
            }
            registerPages[0].TableOfContents = contentListTextBox;
        }

        registerPages[0].Title = this.SelectedRegisterName;
        registerPages[0].HintText = this.CreatorTextSettings.HintText;
        if (this._structureType == StructureType.AnnualToc)
        {
            registerPages[0].BarcodeValue = "#evdanor#0#" + this.SelectedRegisterName;
        }
        else if (this._structureType == StructureType.MyTaxesToc)
        {
            registerPages[0].BarcodeValue = "#meinesteuer#0#" + this.SelectedRegisterName;
        }
        registerPages[0].ClientInfo = clientInfo;

        datevRegisterPdfGenerator.LogoFile = this._app.ConfigSettings.PdfSettings.LogoFile;
        var progress = new Progress<ProgressModel>();
        var result = await Task.Run(() => datevRegisterPdfGenerator.CreatePdf(pdfFile, registerPages, progress));

        this.ShowRegisterFile(pdfFile, !result, datevRegisterPdfGenerator.ErrorMessage);
        registerPages.Clear();
    }

    /// <summary>
    /// Adds a CreatedFiles entry showing only the file name; if Path.GetFileName throws, the full
    /// path is kept. An error message is prefixed with the localized error label.
    /// </summary>
    private void ShowRegisterFile(string file, bool hasErrors, string errorMessage)
    {
        string filename = file;
        try
        {
            filename = Path.GetFileName(filename);
        }
        catch (Exception)
        {
        }

        if (hasErrors)
        {
            errorMessage = LanguageSource.Instance["SBIC_Error"] + " " + errorMessage;
        }

        var previewFile =
            new RegisterFileInfo(file, filename, hasErrors, errorMessage);
        // The entry's open command refuses entries marked as errors.
        previewFile.Command = new RelayCommand(
          this.OpenFileCommandExecute,
          this.OpenFileCommandCanExecute);

        this.CreatedFiles.Add(previewFile);
    }

    /// <summary>
    /// Holds the preview gate for the whole run; the flag makes this run also open the PDF in the
    /// shell.
    /// </summary>
    private async void OneRegisterCommandExecute(object obj)
    {
        await this._pdfPreviewGate.WaitAsync();
        try
        {
            this._pdfPreviewButtonWasPressed = true;
            await this.CreateSinglePdfAsyncOneRegister();
        }
        finally
        {
            this._pdfPreviewGate.Release();
        }
    }

    /// <summary>
    /// Marks the change as typing and recounts lines before waiting for the gate, so field locking
    /// follows keystrokes even while a preview is still running.
    /// </summary>
    private async void TextChangedReloadPdfPreviewCommandExecute(object obj)
    {
        this._changeText = true;
        this.VisualTracker(this.SelectedRegisterName);
        await this._pdfPreviewGate.WaitAsync();
        try
        {
            await this.CreateSinglePdfAsyncOneRegister();
        }
        finally
        {
            this._pdfPreviewGate.Release();
        }
    }

    /// <summary>
    /// Runs without the preview gate.
    /// </summary>
    private async void AllRegisterCommandExecute(object obj)
    {
        await this.CreateSinglePdfAsyncAllRegister();
    }

    /// <summary>
    /// Only shows the choice panel; the all-register and one-register commands do the actual work.
    /// </summary>
    private void CreatePdfCommandExecute(object obj)
    {
        this.PdfDecision = System.Windows.Visibility.Visible;
    }

    private void ClosePdfPreviewCommandExecute(object obj)
    {
        this.PdfDecision = System.Windows.Visibility.Collapsed;
    }

    private void AddMarkupTextTopCommandExecute(object obj)
    {
        this.AddMarkupTextEntryTop((TocEditorRegisterListItem)obj);
    }

    private void AddMarkupTextBottomCommandExecute(object obj)
    {
        this.AddMarkupTextEntryBottom((TocEditorRegisterListItem)obj);
    }

    private void RemoveMarkupTextCommandExecute(object obj)
    {
        this.RemoveMarkupTextEntry((TocEditorRegisterListItem)obj);
    }

    /// <summary>
    /// A null parameter is ignored, and entries marked as errors are not opened.
    /// </summary>
    private void OpenFileCommandExecute(object obj)
    {
        if (obj is null)
        {
            return;
        }

        RegisterFileInfo preview = (RegisterFileInfo)obj;
        if (!preview.HasError)
        {
            Process.Start(new ProcessStartInfo(preview.File) { UseShellExecute = true });
        }
    }

    /// <summary>
    /// The save runs while _structureType still names the old structure, so pending edits go to the
    /// Toc being left. The type is switched only after that.
    /// </summary>
    private void DatevUoCommandExecute(object obj)
    {
        this.BitmapImage = null;
        this.SaveTocEditor();
        this._structureType = StructureType.AnnualToc;
        this.ShowDatevUoStructure();
    }

    private void DatevMyTaxesCommandExecute(object obj)
    {
        this.BitmapImage = null;
        this.SaveTocEditor();
        this._structureType = StructureType.MyTaxesToc;
        this.ShowDatevMyTaxesStructure();
    }

    private bool DatevUoCommandCanExecute(object obj)
    {
        return true;
    }

    private bool DatevMyTaxesCommandCanExecute(object obj)
    {
        return true;
    }

    /// <summary>
    /// The same limit as the guards in the add methods: 18 or more filled lines block new items, 17
    /// still allow one.
    /// </summary>
    private bool AddMarkupTextCommandCanExecute(object obj)
    {
        if (this.LinesCount > 17)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private bool CreatePdfCommandCanExecute(object obj)
    {

        return this.SelectedRegisterName != null;
    }

    private bool OpenFileCommandCanExecute(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        RegisterFileInfo preview = (RegisterFileInfo)obj;

        return !preview.HasError;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
