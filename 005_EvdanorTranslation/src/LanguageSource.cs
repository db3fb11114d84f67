/*
 * Serves localized resource strings by key through indexers on one shared instance, using the
 * culture held in CurrentCulture. Setting that culture raises PropertyChanged with an empty name,
 * which signals that every property, including the indexers, changed, so bound text refreshes.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows;
using Evdanor.Translation.Properties;

namespace Evdanor.Translation;

public class LanguageSource : ILanguageSource, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    public static LanguageSource Instance { get; } = new LanguageSource();

    public string this[string key]
    {
        get { return GetLocalizedString(key); }
    }
    public string this[string key, params object[] args]
    {
        get 
        { 
            string localizedString = GetLocalizedString(key);
            if (args != null)
            {
                return string.Format(localizedString, args);
            }
            else
                return localizedString; }
    }

    private readonly ResourceManager _resManager = Resources.ResourceManager;
    private string GetLocalizedString(string key)
    {
        // A null CurrentCulture makes ResourceManager fall back to the thread's current UI
        // culture.
        string result = _resManager.GetString(key, CurrentCulture);
        if (result != null)
            return result.Replace(@"[NewLine]", Environment.NewLine);
        // A missing key yields the literal text "null", not a null reference.
        return "null";
    }

    private CultureInfo _currentCulture = null;
    public CultureInfo CurrentCulture
    {
        get => _currentCulture;
        set
        {
            if (Equals(_currentCulture, value)) return;

            _currentCulture = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }

    public LanguageSource()
    {

    }


}
