/*
 * A WPF view model for a support form that uploads the application's log files under a
 * user-entered identifier and reports the outcome in Message. The submit command is enabled only
 * while Identifier is non-empty. Running it builds a LogFilesUploader from zip, file, directory,
 * file-system and API-client helpers, and awaits the upload. Any exception becomes a false result.
 * The app and logger come either from the running App or from the injecting constructor, and both
 * constructors then create the command.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Evdanor.Models;
using Evdanor.Config;
using Configuration = Evdanor.Config.Configuration;
using Evdanor.Helper;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Wrapper;
using Evdanor.ApiClient;
using Evdanor.ApiClient.Interfaces;
using Evdanor.Themes.Commands;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Annotations;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.IndexCreator.ViewModels;
public class SupportViewModel
    : INotifyPropertyChanged
{
    private IApp _app;
    private ILogger _log;
    private string _identifier;
    private string _message;

    /// <summary>
    /// Setting Identifier also makes WPF re-query CanExecute, so the submit button's enabled state
    /// follows the text as it is typed.
    /// </summary>
    public string Identifier { get => _identifier; set { _identifier = value; OnPropertyChanged(); RaiseCanExecuteChanged(); } }
    public string Message { get => _message; private set { _message = value; OnPropertyChanged(); } }

    public ICommand SubmitSupportCommand { get; private set; }

    /// <summary>
    /// Used when the view creates the view model itself; the dependencies are taken from the
    /// current application.
    /// </summary>
    public SupportViewModel()
    {
        InitDependencies();
        Init();
    }

    public SupportViewModel(IApp app, ILogger logger)
    {
        // A null argument throws before any command is created, so the object is never left
        // half-built.
        _app = app ?? throw new Exception("IApp not initialized!");
        _log = logger ?? throw new Exception("ILogger not initialized!");

        Init();
    }


    private void InitDependencies()
    {
        _app = App.Current as App;
        _log = (App.Current as App).Logger;
    }

    private void Init()
    {
        InitCommands();
    }

    private void InitCommands()
    {
        SubmitSupportCommand = new RelayCommand(SubmitSupportCommandExecute, SubmitSupportCommandCanExecute);
    }

    private async Task SubmitSupportAsync()
    {
        // UploadLogsAsync catches its own exceptions, so this await only ever yields true or
        // false, which selects the success or failure text.
        bool state = await UploadLogsAsync(Identifier);

        Message = state ? "Erfolgreich übertragen." : "Übertragung konnte nicht durchgeführt werden.";
    }

    private async Task<bool> UploadLogsAsync(string identifier)
    {
        _log.Warn("UploadLogsAsync()");

        try
        {
            var path = Configuration.StoragePath.GetInstance()
                                             .GetPath(Configuration.PathType.Log, "Evdanor.IndexCreator.LogFiles", true, true);

            // A single FileWrapper instance is shared by the Zip helper and the uploader.
            IFileWrapper fileWrapper = new FileWrapper();

            ILogFilesUploader logFilesUploader = new LogFilesUploader(_log,
                                                                      new Zip(_log,
                                                                              fileWrapper),
                                                                      new DirectoryWrapper(),
                                                                      fileWrapper,
                                                                      new FileSystemHelper(_log),
                                                                      new EvdanorApiClient(_log));

            const string tokenCompany = "evdanor.IndexCreator";
            const string tokenKey = "<TOKEN_KEY>";

            // The log folder path and the identifier are passed on together with the fixed token
            // pair, with false and default for the remaining two options.
            bool state = await logFilesUploader.UploadLogFilesAsync(path,
                                                                    identifier,
                                                                    false,
                                                                    default,
                                                                    tokenCompany,
                                                                    tokenKey);

            _log.Result(state, nameof(logFilesUploader.UploadLogFilesAsync));

            return state;
        }
        catch (Exception exc)
        {
            // Turning every exception into false keeps faults from escaping through the async void
            // command handler.
            _log.Exception(exc);

            return false;
        }
    }

    private bool SubmitSupportCommandCanExecute(object obj)
    {
        // A null or empty identifier disables the command.
        return !String.IsNullOrEmpty(Identifier);
    }

    /// <summary>
    /// This is async void because ICommand.Execute returns void.
    /// </summary>
    private async void SubmitSupportCommandExecute(object obj)
    {
        await SubmitSupportAsync();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private void RaiseCanExecuteChanged()
    {
        // When the app has no dispatcher, the requery is skipped and the command state is not
        // refreshed.
        if (_app.Dispatcher != null)
        {
            _app.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }
    }
}
