/*
 * Presents the sign-in browser, the authentication mode and two QR code flags from
 * ConfigSettings.DatevSettings for binding, with lists of the selectable values built from the
 * enums. Authentication modes are shown as key and label pairs in which the enum member with value
 * 0 is labelled "Default" and the others by their names. LoadSettings builds the current selection
 * the same way, so it equals an entry of that list. Both constructors load the settings, and
 * SaveSettings writes the selections back and persists the config.
 */
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Enums.Datev;
using Evdanor.Translation;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Evdanor.IndexCreator.ViewModels;
public class SettingsDatevViewModel : INotifyPropertyChanged
{
    private const string DEFAULT_TEXT = "Default";

    private IApp _app;
    private ILogger _log;

    /// <summary>
    /// Rebuilt on every read of DatevBrowserModes, so the field only holds the latest list.
    /// </summary>
    private List<AuthenticationBrowser> _datevBrowserModes;
    private AuthenticationBrowser _selectedDatevBrowserMode;
    /// <summary>
    /// Key is the enum value that is stored in the config, and Value is only the display label.
    /// </summary>
    private List<KeyValuePair<DatevAuthenticationMode, string>> _datevAuthenticationModes; // use string as value because we want to add a custom default value
    private KeyValuePair<DatevAuthenticationMode, string> _selectedDatevAuthenticationMode;
    private bool _datevQrFullClientInfos;
    private bool _datevQrShortInfos;

    /// <summary>
    /// Lists every AuthenticationBrowser value in the order Enum.GetValues returns them, which is
    /// ascending by numeric value.
    /// </summary>
    public List<AuthenticationBrowser> DatevBrowserModes
    {
        get
        {
            var validValues = System.Enum.GetValues(typeof(AuthenticationBrowser));
            _datevBrowserModes = new List<AuthenticationBrowser>();

            foreach (var value in validValues)
            {
                _datevBrowserModes.Add((AuthenticationBrowser)value);
            }

            return _datevBrowserModes;
        }
    }

    public AuthenticationBrowser SelectedDatevBrowserMode
    {
        get => _selectedDatevBrowserMode;
        set
        {
            _selectedDatevBrowserMode = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Pairs each DatevAuthenticationMode value with a label, using DEFAULT_TEXT for the member
    /// whose numeric value is 0 and the member's name for all other members.
    /// </summary>
    public List<KeyValuePair<DatevAuthenticationMode, string>> DatevAuthenticationModes
    {
        get
        {
            var validValues = System.Enum.GetValues(typeof(DatevAuthenticationMode));
            _datevAuthenticationModes = new List<KeyValuePair<DatevAuthenticationMode, string>>();

            foreach (var value in validValues)
            {
                var keyValuePair = value.ToString();

                if ((DatevAuthenticationMode)value == 0)
                {
                    keyValuePair = DEFAULT_TEXT;
                }

                _datevAuthenticationModes.Add(new KeyValuePair<DatevAuthenticationMode, string>(
                    (DatevAuthenticationMode)value, keyValuePair));
            }

            return _datevAuthenticationModes;
        }
    }

    public KeyValuePair<DatevAuthenticationMode, string> SelectedDatevAuthenticationMode
    {
        get => _selectedDatevAuthenticationMode;
        set
        {
            _selectedDatevAuthenticationMode = value;
            OnPropertyChanged();
        }
    }

    public bool DatevQrFullClientInfos
    {
        get => _datevQrFullClientInfos;
        set
        {
            _datevQrFullClientInfos = value;
            OnPropertyChanged();
        }
    }

    public bool DatevQrShortInfos
    {
        get => _datevQrShortInfos;
        set
        {
            _datevQrShortInfos = value;
            OnPropertyChanged();
        }
    }

    public SettingsDatevViewModel()
    {
        InitDependencies();
        LoadSettings();
    }

    /// <summary>
    /// Both arguments are required and a null one throws; unlike the parameterless constructor,
    /// this one does not use Application.Current.
    /// </summary>
    public SettingsDatevViewModel(IApp app, ILogger logger)
    {
        _app = app ?? throw new System.Exception("IApp not initialized!");
        _log = logger ?? throw new System.Exception("ILogger not initialized!");

        LoadSettings();
    }

    private void InitDependencies()
    {
        _app = (App)Application.Current;
        _log = ((App)Application.Current).Logger;
    }

    /// <summary>
    /// _log must be set before this runs, because the first step writes to it.
    /// </summary>
    private void LoadSettings()
    {
        _log.Info("LoadingSettings()");

        SelectedDatevBrowserMode = _app.ConfigSettings.DatevSettings.AuthenticationBrowser;

        var keyValuePair = _app.ConfigSettings.DatevSettings.AuthenticationMode.ToString();

        // Uses the same labelling rule as DatevAuthenticationModes, because KeyValuePair equality
        // compares both key and label, and the selection only matches a list entry when both are
        // equal.
        if (_app.ConfigSettings.DatevSettings.AuthenticationMode == 0)
        {
            keyValuePair = DEFAULT_TEXT;
        }

        // Assigned to the field directly, so no PropertyChanged is raised for the selection here.
        _selectedDatevAuthenticationMode = new KeyValuePair<DatevAuthenticationMode, string>(
            _app.ConfigSettings.DatevSettings.AuthenticationMode, keyValuePair);

        DatevQrFullClientInfos = _app.ConfigSettings.DatevSettings.QrCodeWithFullClientInformation;
        DatevQrShortInfos = _app.ConfigSettings.DatevSettings.QrCodeUseShortInformationVariants;
    }

    /// <summary>
    /// Saves browser, sign-in mode and the two QR flags.
    /// </summary>
    public void SaveSettings()
    {
        _log.Info("SaveSettings()");

        _app.ConfigSettings.DatevSettings.AuthenticationBrowser = _selectedDatevBrowserMode;
        // Only the Key is stored, since the label is display text that is rebuilt on load.
        _app.ConfigSettings.DatevSettings.AuthenticationMode = _selectedDatevAuthenticationMode.Key;
        _app.ConfigSettings.DatevSettings.QrCodeWithFullClientInformation = _datevQrFullClientInfos;
        _app.ConfigSettings.DatevSettings.QrCodeUseShortInformationVariants = _datevQrShortInfos;

        _app.SaveConfig();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
