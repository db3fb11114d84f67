/*
 * Edits connection settings (username, password, protocol, host name, port) held in
 * ConfigSettings.DatevSettings.DatevDmsSettings and raises PropertyChanged for the bound fields.
 * Either constructor resolves the app and logger and loads the stored values at once. SaveSettings
 * writes the values back with the password encrypted and persists the config. The port is kept
 * both as an int and as text, and only text that parses as an int changes the number.
 */
using Configuration = Evdanor.Config.Configuration;
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.Logging.Interfaces;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Evdanor.IndexCreator.ViewModels;
public class SettingsDatevDmsViewModel : INotifyPropertyChanged
{
    private IApp _app;
    private ILogger _log;

    private string _username;
    private string _password;
    private string _protocol;
    private string _hostname;
    /// <summary>
    /// Text form of the port bound to the view; both port setters keep it in step with _port.
    /// </summary>
    private string _portString;
    private int _port;

    public string Username
    {
        get => _username;
        set
        {
            _username = value;
            OnPropertyChanged();
        }
    }

    public string Password
    {
        get => _password;
        set
        {
            _password = value;
            OnPropertyChanged();
        }
    }

    public string Protocol
    {
        get => _protocol;
        set
        {
            _protocol = value;
            OnPropertyChanged();
        }
    }

    public string Hostname
    {
        get => _hostname;
        set
        {
            _hostname = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Parsed input updates _port, while input that does not parse, such as "80a", is replaced by
    /// the last valid port, so with _port 8080 the field shows "8080" again.
    /// </summary>
    public string PortString
    {
        get => _portString;
        set
        {
            _portString = value;
            if (int.TryParse(value, out var x))
            {
                _port = x;
            }
            else
            {
                _portString = Port.ToString(); // reset the string to the int value
            }
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Sets the number and its text together without raising PropertyChanged, so after LoadSettings
    /// PortString reads the stored port.
    /// </summary>
    private int Port
    {
        get => _port;
        set
        {
            _port = value;
            _portString = value.ToString();
        }
    }

    public SettingsDatevDmsViewModel()
    {
        Init();
    }

    /// <summary>
    /// A null logger throws, and the app is still taken from Application.Current, which must be an
    /// App.
    /// </summary>
    public SettingsDatevDmsViewModel(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        Init();
    }

    private void Init()
    {
        InitDependencies();
        LoadSettings();
    }

    /// <summary>
    /// Fills only the dependencies not already set, so a logger passed to the constructor is kept.
    /// </summary>
    private void InitDependencies()
    {
        if (_app == null)
        {
            _app = (App)Application.Current;
        }

        if (_log == null)
        {
            _log = ((App)Application.Current).Logger;
        }
    }

    private void LoadSettings()
    {
        Username = _app.ConfigSettings.DatevSettings.DatevDmsSettings.Username;
        // The stored value is assigned first so that it stays in place when decryption throws.
        Password = _app.ConfigSettings.DatevSettings.DatevDmsSettings.Password;

        try
        {
            Password = Configuration.Cryptor.DecryptPassword(
                _app.ConfigSettings.DatevSettings.DatevDmsSettings.Password);
        }
        catch (Exception)
        {
        }

        Protocol = _app.ConfigSettings.DatevSettings.DatevDmsSettings.Protocol;
        Hostname = _app.ConfigSettings.DatevSettings.DatevDmsSettings.Hostname;
        // Goes through Port so PortString shows the stored number, for example 443 becomes "443".
        Port = _app.ConfigSettings.DatevSettings.DatevDmsSettings.Port;
    }

    public void SaveSettings()
    {
        _app.ConfigSettings.DatevSettings.DatevDmsSettings.Username = Username;
        // The plain text is encrypted on save, and LoadSettings reverses this with
        // DecryptPassword.
        _app.ConfigSettings.DatevSettings.DatevDmsSettings.Password = Configuration.Cryptor.EncryptPassword(Password);
        _app.ConfigSettings.DatevSettings.DatevDmsSettings.Protocol = Protocol;
        _app.ConfigSettings.DatevSettings.DatevDmsSettings.Hostname = Hostname;
        _app.ConfigSettings.DatevSettings.DatevDmsSettings.Port = Port;

        _app.SaveConfig();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
