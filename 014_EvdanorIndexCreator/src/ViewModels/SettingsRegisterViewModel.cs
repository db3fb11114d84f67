/*
 * Exposes the register configuration for data binding: two flags, a numbering style and a suffix
 * for the parent and child levels, page enumeration and continuous numbering. Construction reads
 * every value from the app's ConfigSettings.RegisterSettings through the public setters, so each
 * bound property raises PropertyChanged. SaveSettings copies the values back and asks the app to
 * persist them; nothing reaches the configuration before that call. The style and suffix choices
 * are pairs of an enum value and a display label. They are matched to the configured enum by key
 * on load, and only the key is written back on save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.Translation;
using Application = System.Windows.Application;

namespace Evdanor.IndexCreator.ViewModels
{
    public class SettingsRegisterViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// _app supplies ConfigSettings and SaveConfig, and _log is used by both load and save;
        /// both constructors set the two fields before LoadSettings runs.
        /// </summary>
        private IApp _app;
        private ILogger _log;
        private bool _registerHideClientNames;
        private bool _registerCreateTocOverview;
        /// <summary>
        /// Built on the first read of TocEnumerationStyles and reused afterwards, so the labels are
        /// looked up from the translation source only once per instance.
        /// </summary>
        private List<KeyValuePair<TocEnumerationStyle, string>> _tocEnumerationStyles;
        /// <summary>
        /// The parent and child selections share one options list. Each selection holds a whole
        /// pair, and SaveSettings stores only its Key.
        /// </summary>
        private KeyValuePair<TocEnumerationStyle, string> _selectedTocParentEnumerationStyle;
        private KeyValuePair<TocEnumerationStyle, string> _selectedTocChildEnumerationStyle;
        private List<KeyValuePair<TocEnumerationSuffix, string>> _tocEnumerationSuffixes;
        private KeyValuePair<TocEnumerationSuffix, string> _selectedTocParentEnumerationSuffix;
        private KeyValuePair<TocEnumerationSuffix, string> _selectedTocChildEnumerationSuffix;
        private bool _showEnumerationOnPages;
        private bool _tocContinuousNumbering;

        #region Bindings
        public bool RegisterHideClientNames
        {
            get => _registerHideClientNames;
            set
            {
                _registerHideClientNames = value;
                OnPropertyChanged();
            }
        }

        public bool RegisterCreateTocOverview
        {
            get => _registerCreateTocOverview;
            set
            {
                _registerCreateTocOverview = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The getter doubles as the initializer. LoadSettings calls Find on it, so the list exists
        /// before any selection is assigned. The entries are Numeric, Alphabetic and
        /// AlphabeticUpper, each labelled through a translation key.
        /// </summary>
        public List<KeyValuePair<TocEnumerationStyle, string>> TocEnumerationStyles
        {
            get
            {
                if (_tocEnumerationStyles == null)
                {
                    _tocEnumerationStyles = new List<KeyValuePair<TocEnumerationStyle, string>>
                    {
                        new KeyValuePair<TocEnumerationStyle, string>(TocEnumerationStyle.Numeric, LanguageSource.Instance["SBIC_Settings_RegisterTocStyleNumeric"]),
                        new KeyValuePair<TocEnumerationStyle, string>(TocEnumerationStyle.Alphabetic, LanguageSource.Instance["SBIC_Settings_RegisterTocStyleAlphabetic"]),
                        new KeyValuePair<TocEnumerationStyle, string>(TocEnumerationStyle.AlphabeticUpper, LanguageSource.Instance["SBIC_Settings_RegisterTocStyleAlphabeticUpper"])
                    };
                }
                return _tocEnumerationStyles;
            }
        }

        public KeyValuePair<TocEnumerationStyle, string> SelectedTocParentEnumerationStyle
        {
            get => _selectedTocParentEnumerationStyle;
            set
            {
                _selectedTocParentEnumerationStyle = value;
                OnPropertyChanged();
            }
        }

        public KeyValuePair<TocEnumerationStyle, string> SelectedTocChildEnumerationStyle
        {
            get => _selectedTocChildEnumerationStyle;
            set
            {
                _selectedTocChildEnumerationStyle = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Uses the same lazy pattern as the style list. The None entry gets the literal label "1 2
        /// 3" instead of a translation lookup.
        /// </summary>
        public List<KeyValuePair<TocEnumerationSuffix, string>> TocEnumerationSuffixes
        {
            get
            {
                if(_tocEnumerationSuffixes == null)
                { 
                    _tocEnumerationSuffixes = new List<KeyValuePair<TocEnumerationSuffix, string>>
                    {
                        new KeyValuePair<TocEnumerationSuffix, string>(TocEnumerationSuffix.Dot, LanguageSource.Instance["SBIC_Settings_RegisterTocSuffixDot"]),
                        new KeyValuePair<TocEnumerationSuffix, string>(TocEnumerationSuffix.Parenthesis, LanguageSource.Instance["SBIC_Settings_RegisterTocSuffixParenthesis"]),
                        new KeyValuePair<TocEnumerationSuffix, string>(TocEnumerationSuffix.None, "1 2 3")
                    };
                }
                return _tocEnumerationSuffixes;
            }
        }

        public KeyValuePair<TocEnumerationSuffix, string> SelectedTocParentEnumerationSuffix
        {
            get => _selectedTocParentEnumerationSuffix;
            set
            {
                _selectedTocParentEnumerationSuffix = value;
                OnPropertyChanged();
            }
        }

        public KeyValuePair<TocEnumerationSuffix, string> SelectedTocChildEnumerationSuffix
        {
            get => _selectedTocChildEnumerationSuffix;
            set
            {
                _selectedTocChildEnumerationSuffix = value;
                OnPropertyChanged();
            }
        }

        public bool ShowEnumerationOnPages
        {
            get => _showEnumerationOnPages;
            set
            {
                _showEnumerationOnPages = value;
                OnPropertyChanged();
            }
        }

        public bool TocContinuousNumbering
        {
            get => _tocContinuousNumbering;
            set
            {
                _tocContinuousNumbering = value;
                OnPropertyChanged();
                // IsChildEnumerationEnabled has no field or setter of its own, so its change has
                // to be announced here whenever the value it inverts changes. For example, setting
                // this to true makes bindings re-read it as false.
                OnPropertyChanged(nameof(IsChildEnumerationEnabled));
            }
        }

        /// <summary>
        /// TocContinuousNumbering and IsChildEnumerationEnabled are the same (only reversed)
        /// IsChildEnumerationEnabled is only for bindings
        /// </summary>
        public bool IsChildEnumerationEnabled
        {
            get => !_tocContinuousNumbering;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for production
        /// </summary>
        public SettingsRegisterViewModel()
        {
            // InitDependencies has to run first, because LoadSettings logs through _log and reads
            // from _app.
            InitDependencies();
            LoadSettings();
        }

        /// <summary>
        /// Constructor for testing
        /// </summary>
        public SettingsRegisterViewModel(IApp app, ILogger logger)
        {
            // A null dependency throws at once instead of failing later inside LoadSettings.
            _app = app ?? throw new Exception("IApp not initialized!");
            _log = logger ?? throw new Exception("ILogger not initialized!");

            LoadSettings();
        }

        #endregion

        #region Init
        private void InitDependencies()
        {
            // Both dependencies come from the running WPF application object. This path therefore
            // needs Application.Current to be the program's App type.
            _app = (App)Application.Current;
            _log = ((App)Application.Current).Logger;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Assigns each stored value through its public property instead of the field, so every
        /// assignment raises PropertyChanged for its binding.
        /// </summary>
        private void LoadSettings()
        {
            _log.Info($"{nameof(LoadSettings)}()");

            RegisterHideClientNames = _app.ConfigSettings.RegisterSettings.HideClientNames;
            RegisterCreateTocOverview = _app.ConfigSettings.RegisterSettings.CreateTocOverview;

            TocEnumerationStyle parentStyle = _app.ConfigSettings.RegisterSettings.TocParentEnumerationStyle;
            // Find returns the pair whose key matches the stored enum. For example, a stored
            // Alphabetic yields the Alphabetic entry with its translated label. With no match,
            // Find returns a default pair holding the enum's default value and a null label.
            SelectedTocParentEnumerationStyle = TocEnumerationStyles.Find(x => x.Key == parentStyle);

            TocEnumerationStyle childStyle = _app.ConfigSettings.RegisterSettings.TocChildEnumerationStyle;
            SelectedTocChildEnumerationStyle = TocEnumerationStyles.Find(x => x.Key == childStyle);

            TocEnumerationSuffix parentSuffix = _app.ConfigSettings.RegisterSettings.TocParentEnumerationSuffix;
            SelectedTocParentEnumerationSuffix = TocEnumerationSuffixes.Find(x => x.Key == parentSuffix);

            TocEnumerationSuffix childSuffix = _app.ConfigSettings.RegisterSettings.TocChildEnumerationSuffix;
            SelectedTocChildEnumerationSuffix = TocEnumerationSuffixes.Find(x => x.Key == childSuffix);

            ShowEnumerationOnPages = _app.ConfigSettings.RegisterSettings.ShowEnumerationOnPages;

            // This is assigned last, and its setter also notifies IsChildEnumerationEnabled, so
            // bindings to that property update too.
            TocContinuousNumbering = _app.ConfigSettings.RegisterSettings.TocContinuousNumbering;

        }

        /// <summary>
        /// Writes the current values into the same RegisterSettings object and then calls
        /// SaveConfig. For each selected pair only the Key is stored; the label is discarded.
        /// </summary>
        public void SaveSettings()
        {
            _log.Info($"{nameof(SaveSettings)}()");

            _app.ConfigSettings.RegisterSettings.HideClientNames = RegisterHideClientNames;
            _app.ConfigSettings.RegisterSettings.CreateTocOverview = RegisterCreateTocOverview;

            _app.ConfigSettings.RegisterSettings.TocParentEnumerationStyle = SelectedTocParentEnumerationStyle.Key;
            _app.ConfigSettings.RegisterSettings.TocChildEnumerationStyle = SelectedTocChildEnumerationStyle.Key;

            _app.ConfigSettings.RegisterSettings.TocParentEnumerationSuffix = SelectedTocParentEnumerationSuffix.Key;
            _app.ConfigSettings.RegisterSettings.TocChildEnumerationSuffix = SelectedTocChildEnumerationSuffix.Key;

            _app.ConfigSettings.RegisterSettings.ShowEnumerationOnPages = ShowEnumerationOnPages;

            _app.ConfigSettings.RegisterSettings.TocContinuousNumbering = TocContinuousNumbering;

            _app.SaveConfig();
        }

        #endregion

        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call skips raising the event when there are no subscribers. The
            // compiler fills propertyName with the name of the calling property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
