/*
 * Lets the user upload, preview and delete a PDF logo as a pending change that SaveSettings
 * commits or Discard undoes. An upload is turned by the logo handler into a temp file that the
 * config points to at once, and the value configured before it is remembered. A delete moves the
 * current user logo aside under a "restore" name. _lastUserAction decides what SaveSettings
 * commits, while _restoreLogoFile, _currentTempFile and _configuredLogoFile hold what Discard
 * needs to undo. The preview command builds a sample register PDF with the chosen logo and opens
 * it through the shell.
 */
using Evdanor.Helper.Wrapper;
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models.Enums;
using Evdanor.ImageProcessing;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.RegisterCreator.Components;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.Themes.Commands;
using Evdanor.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ImageSource = System.Windows.Media.ImageSource;

namespace Evdanor.IndexCreator.ViewModels;
public class SettingsLogoViewModel : INotifyPropertyChanged
{
    private IApp _app;
    private ILogger _log;
    /// <summary>
    /// Does the file work for the logo: folder rights, lookup, conversion of uploads, moves and
    /// deletes.
    /// </summary>
    private ILogoHandler _logoHandler;

    private string _errorMessage;
    private string _selectedLogoFile;
    private BitmapImage _selectedLogoImage;
    private ImageSource _previewImageSource;
    private bool _logoImageSelected;
    /// <summary>
    /// Decides what SaveSettings commits: Upload, Delete, or None for nothing, with the latest
    /// upload or delete taking effect.
    /// </summary>
    private SettingsUserAction _lastUserAction;
    /// <summary>
    /// Path of the converted upload produced by HandleSelectedLogo; it also takes priority as the
    /// logo in the preview PDF.
    /// </summary>
    private string _currentTempFile;
    /// <summary>
    /// Path the user logo was moved to by the first delete; it is empty until then, and while it is
    /// set later deletes make no further backup.
    /// </summary>
    private string _restoreLogoFile = string.Empty;
    /// <summary>
    /// The configured logo file before the first upload since the last save, put back by Discard.
    /// </summary>
    private string _configuredLogoFile;

    public bool ShowErrorMessage
    {
        get { return !string.IsNullOrEmpty(ErrorMessage); }
    }

    public string ErrorMessage
    {
        get { return _errorMessage; }
        // Also raises ShowErrorMessage, since that property is derived from this value.
        private set
        {
            _errorMessage = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(ShowErrorMessage));
        }
    }

    public string HintFileFormat =>
        LanguageSource.Instance["SBIC_Settings_Logo_HintFileFormat",
            string.Join(", ", LogoHandler.AllowedExtensions)];

    public string HintLogoDimension =>
        LanguageSource.Instance["SBIC_Settings_Logo_HintImageDimension", 1000, 500];

    /// <summary>
    /// Only a non-empty path is processed, and this happens before the change notification; null or
    /// empty is just stored.
    /// </summary>
    public string SelectedLogoFile
    {
        get { return _selectedLogoFile; }
        set
        {
            _selectedLogoFile = value;

            if (!string.IsNullOrEmpty(SelectedLogoFile))
            {
                HandleSelectedLogoFile(SelectedLogoFile);
            }

            OnPropertyChanged();
        }
    }

    public BitmapImage SelectedLogoImage
    {
        get { return _selectedLogoImage; }
        private set
        {
            _selectedLogoImage = value;
            OnPropertyChanged();
        }
    }

    public ImageSource PreviewImageSource
    {
        get => _previewImageSource;
        set
        {
            _previewImageSource = value;
            OnPropertyChanged();
        }
    }

    public bool LogoImageSelected
    {
        get { return _logoImageSelected; }
        set
        {
            _logoImageSelected = value;
            OnPropertyChanged();
        }
    }

    public ICommand DeleteLogoCommand { get; private set; }

    public ICommand CreatePreviewCommand { get; private set; }

    public SettingsLogoViewModel()
    {
        InitDependencies();
        Init();
    }

    public SettingsLogoViewModel(IApp app, ILogger logger, ILogoHandler logoHandler)
    {
        _app = app ?? throw new Exception("IApp not initialized!");
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _logoHandler = logoHandler ?? throw new Exception("ILogoHandler not initialized!");

        Init();
    }

    private void InitDependencies()
    {
        _app = (App)Application.Current;
        _log = ((App)Application.Current).Logger;
        // Builds the handler and its image converter with real file and directory wrappers for use
        // inside the running app.
        _logoHandler = new LogoHandler(
            _app,
            _log,
            new FileWrapper(),
            new DirectoryWrapper(),
            new ImageConverter(
                _log,
                new ImageDimensionHelper(),
                new ColorModeHelper(_log),
                LicenseMode.RegisterCreator
            )
        );
    }

    /// <summary>
    /// Commands exist before bindings use them, then the folder check may set ErrorMessage, and
    /// then the current logo is loaded.
    /// </summary>
    private void Init()
    {
        InitCommands();
        CheckLogoStorageLocation();
        InitLogo();
    }

    private void InitCommands()
    {
        DeleteLogoCommand = new RelayCommand(DeleteLogoCommandExecute);
        CreatePreviewCommand = new RelayCommand(CreatePreviewCommandExecute, CreatePreviewCommandCanExecute);
    }

    private void CheckLogoStorageLocation()
    {
        if (!_logoHandler.CheckLogoFolderRights())
        {
            ErrorMessage = $"Rechte auf Ordner '{_logoHandler.GetLogoPath()}' unzureichend.";
        }
    }

    private void InitLogo()
    {
        // Called before GetUserLogo so that a logo the handler restores is the one shown.
        _logoHandler.RestoreUserLogo();

        var logoFile = _logoHandler.GetUserLogo();

        if (!string.IsNullOrEmpty(logoFile))
        {
            ShowLogoPreview(logoFile);
            LogoImageSelected = true;
            return;
        }

        // With no user logo, CreatePreviewCommandCanExecute keeps the preview command disabled.
        LogoImageSelected = false;
    }

    /// <summary>
    /// Commits the pending action: a delete sets LogoFile to an empty string, and an upload moves
    /// the temp file into place and stores the returned path.
    /// </summary>
    public void SaveSettings()
    {
        var newSettingValue = string.Empty;

        // Nothing was changed since loading, so the config is left untouched.
        if (_lastUserAction == SettingsUserAction.None)
        {
            return;
        }

        if (_lastUserAction == SettingsUserAction.Delete)
        {
            _logoHandler.DeleteUserLogo();
        }

        if (_lastUserAction == SettingsUserAction.Upload)
        {
            newSettingValue = _logoHandler.MoveUserLogo(_currentTempFile, null);
        }

        _app.ConfigSettings.PdfSettings.LogoFile = newSettingValue;
        _app.SaveConfig();
        // Cleared so that a later Discard no longer puts back the value from before this save.
        _configuredLogoFile = null;
    }

    /// <summary>
    /// Undoes pending changes: it moves a backed-up logo back, drops the temp upload, and resets
    /// LogoFile to its value from before the first upload.
    /// </summary>
    public void Discard()
    {
        _log.Info("Discard()");

        RestoreLogo();
        _logoHandler.DeleteTempLogo();

        if (_configuredLogoFile != null)
        {
            _app.ConfigSettings.PdfSettings.LogoFile = _configuredLogoFile;
            _configuredLogoFile = null;
        }
    }

    private void RestoreLogo()
    {
        // Only restores a logo that BackupUserLogo moved aside.
        if (!string.IsNullOrEmpty(_restoreLogoFile))
        {
            _logoHandler.MoveUserLogo(_restoreLogoFile, null);
        }
    }

    private void HandleSelectedLogoFile(string logoFile)
    {
        _log.Info($"HandleSelectedLogoFile( logoFile: '{logoFile}' )");

        // Cleared first so that an earlier error disappears once a new file is chosen.
        ErrorMessage = null;

        if (!_logoHandler.IsFileAllowed(logoFile))
        {
            ErrorMessage = "Fehler: Dateityp nicht erlaubt";
            return;
        }

        // As an out argument, _currentTempFile is assigned here even when the result is false; on
        // success it names the converted temp file.
        var result = _logoHandler.HandleSelectedLogo(logoFile, out _currentTempFile);

        _log.Result(result, "SaveSelectedLogo");

        if (!result)
        {
            ErrorMessage = "Fehler: Datei konnte nicht verarbeitet werden.";
            return;
        }

        ShowLogoPreview(_currentTempFile);

        // The ??= operator keeps the first value: after uploads A then B, this field still holds
        // the LogoFile configured before A, and a null setting is stored as an empty string so it
        // still counts as set.
        _configuredLogoFile ??= _app.ConfigSettings.PdfSettings.LogoFile ?? string.Empty;
        // Points the config at the temp file at once, and SaveSettings or Discard later replaces
        // it.
        _app.ConfigSettings.PdfSettings.LogoFile = _currentTempFile;

        LogoImageSelected = true;
        _lastUserAction = SettingsUserAction.Upload;
    }

    private void ShowLogoPreview(string logoFile)
    {
        try
        {
            // The using block disposes the Bitmap after conversion, which releases the image file
            // it was loaded from.
            using (var bitmap = new System.Drawing.Bitmap(logoFile))
            {
                // Converts the GDI bitmap into a WPF ImageSource for the preview binding.
                ImageSource logoImage = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    bitmap.GetHbitmap(),
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions()
                );

                PreviewImageSource = logoImage;
            }
        }
        catch (Exception e)
        {
            // A file that can't be loaded is only logged, and the previous preview stays.
            _log.Exception(e);
        }
    }

    private void DeleteUserLogo()
    {
        PreviewImageSource = null;
        BackupUserLogo();
        LogoImageSelected = false;
    }

    /// <summary>
    /// The image source is cleared and there is a short pause so the file can be moved; the worker
    /// then retries every 100 ms until BackupUserLogo and the flag update run without throwing,
    /// which loops while the file stays locked; the first failure is logged and shown.
    /// </summary>
    private async Task DeleteUserLogoAsync()
    {
        PreviewImageSource = null; // es sollte vor der Animation sichergestellt sein das die Datei freigegeben wird falls sie aktuell als imageSource verwendet wird

        await Task.Delay(100); // sicherstellen das keine Datei-Lock besteht

        // The retry loop runs on its own thread, so DeleteUserLogoAsync returns as soon as the
        // thread starts, not when the backup is done.
        var deleteThread = new Thread(() =>
        {
            var errorReported = false;

            while (true)
            {
                try
                {
                    BackupUserLogo();
                    LogoImageSelected = false;
                }
                catch (Exception e)
                {
                    if (!errorReported)
                    {
                        _log.Exception(e);
                        ErrorMessage = "Fehler: Logo konnte nicht gelöscht werden.";
                        errorReported = true;
                    }

                    Thread.Sleep(100);
                    continue;
                }

                break;
            }
        });

        deleteThread.Start();
    }

    /// <summary>
    /// Moves the current user logo aside under the "restore" name only once, and does nothing when
    /// there is no user logo or a backup already exists.
    /// </summary>
    private void BackupUserLogo()
    {
        if (string.IsNullOrEmpty(_restoreLogoFile) && !string.IsNullOrEmpty(_logoHandler.GetUserLogo()))
        {
            _restoreLogoFile = _logoHandler.MoveUserLogo(_logoHandler.GetUserLogo(), "restore");
        }
    }

    // Preview
    private string GetPreviewFileName()
    {
        return _logoHandler.GetLogoFileName("pdf", "preview");
    }

    /// <summary>
    /// Returns whether CreatePdf succeeded; apart from IncludeLogo and the logo file, the PDF uses
    /// the sample structure and new default RegisterSettings and DatevSettings instead of
    /// configured ones.
    /// </summary>
    private bool CreatePreview(string previewFile)
    {
        _log.Info($"CreatePreview( previewFile: '{previewFile}' )");

        var structure = CreatePreviewStructure();
        var generator = new DatevUoRegisterPdfGenerator(
            _log,
            new FileWrapper(),
            new RegisterBarcodeGenerator(_log),
            _app.RegisterContentManager,
            LanguageSource.Instance,
            _app.GdPictureActivation,
            _app.GetLocalVersion(),
            _app.ConfigSettings.PdfSettings.IncludeLogo
        );

        var generalSettings = new RegisterSettings();
        var datevSettings = new DatevSettings();

        var registerPages = generator.InitRegisterPages(structure, generalSettings, datevSettings);

        // A pending upload is shown in place of the configured logo.
        var logoFile = _currentTempFile ?? _app.ConfigSettings.PdfSettings.LogoFile;

        generator.LogoFile = logoFile;

        return generator.CreatePdf(previewFile, registerPages, null);
    }

    /// <summary>
    /// Builds one checked consultant that holds one client with two custom values and one document
    /// type.
    /// </summary>
    private List<StructureSelection> CreatePreviewStructure()
    {
        var result = new List<StructureSelection>();

        var directory = new StructureSelection
        {
            Name = "123456",
            Type = StructureSelectionType.Consultant,
            IsChecked = true,
            Childs = new List<StructureSelection>
            {
                new StructureSelection
                {
                    Name = "Max Muster GmbH",
                    Type = StructureSelectionType.Client,
                    IsChecked = true,
                    CustomValues = new List<CustomValue>
                    {
                        new(CustomValueType.DatevClientNr, "789"),
                        new(CustomValueType.Name, "Max Muster GmbH")
                    },
                    Childs = new List<StructureSelection>
                    {
                        new StructureSelection
                        {
                            Name = "Rechungseingang",
                            Type = StructureSelectionType.DocumentType,
                            IsChecked = true,
                        }
                    }
                }
            }
        };

        result.Add(directory);

        return result;
    }

    private void OpenPreview(string previewFile)
    {
        _log.Info($"CreatePreview( previewFile: '{previewFile}' )");

        var preview = new Process();

        // UseShellExecute lets the operating system open the PDF with its associated application.
        preview.StartInfo = new ProcessStartInfo(previewFile)
        {
            UseShellExecute = true
        };

        preview.Start();
    }

    // regarding the async void warning please refer to:  https://learn.microsoft.com/en-us/archive/msdn-magazine/2013/march/async-await-best-practices-in-asynchronous-programming#avoid-async-void
    // Async Command Methoden werden von der Laufzeit als Events betrachtet. Führt man { E1 + E2 + E2 } gibt es keine Rückgabe-Wert; ebenso bei
    // async void methoden. In der MS Doku am Ende der Guidline im Absatz Exceptions steht "..therefore should be vigilant in dealing with exceptions within that method".
    // Also not fire and forget !!
    // Guidline Quelle: .Net Core Doku: Asynchrone Programmierung mit Async und Await, Unterabschnitt - Bewährte Methoden: https://learn.microsoft.com/de-de/dotnet/csharp/asynchronous-programming/

    private async void DeleteLogoCommandExecute(object obj)
    {
        // DeleteUserLogoAsync completes once its worker thread has started, so Delete is recorded
        // while the backup may still be retrying.
        await DeleteUserLogoAsync();
        _lastUserAction = SettingsUserAction.Delete;
    }

    /// <summary>
    /// Enables the preview only while a logo is selected or uploaded.
    /// </summary>
    private bool CreatePreviewCommandCanExecute(object obj)
    {
        return LogoImageSelected;
    }

    private void CreatePreviewCommandExecute(object obj)
    {
        var previewFile = GetPreviewFileName();

        // On failure the error is shown and nothing is opened.
        if (CreatePreview(previewFile))
        {
            OpenPreview(previewFile);
            return;
        }

        ErrorMessage = "Fehler: Vorschau konnte nicht erstellt werden.";
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // CallerMemberName supplies the calling property's name when no name is passed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
