/*
 * Shows log4j-style XML log files as a filterable list. Setting SelectedLoggerFile parses every
 * event in the file into LoggerViewEntry objects, keeps the full set in _allLoggerViewEntries and
 * shows only the entries whose level is enabled in LoggerLevels. Toggling a level re-applies that
 * filter and clears the filter box, while typing re-applies it and then narrows by message text on
 * a background task. A shared version counter lets a newer change discard an older text-filter
 * result that finishes late. A change to the bound LoggerFiles collection scrolls the list to its
 * last entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Evdanor.Models.Annotations;
using Evdanor.Logging.Models;

namespace Evdanor.Themes.Controls.LoggerView
{
    public partial class LoggerView : INotifyPropertyChanged
    {
        public static readonly DependencyProperty LoggerFilesProperty = 
            DependencyProperty.Register("LoggerFiles", 
                typeof(IEnumerable<LoggerFile>), typeof(LoggerView), 
                new PropertyMetadata(null, (s, e) =>
            {
                // The static callback receives the control as a DependencyObject, so it casts
                // before it can reach the control's instance handlers.
                if (s is not LoggerView control)
                {
                    return;
                }

                // Detaches from the previous collection before attaching to the new one, so
                // replacing LoggerFiles leaves only one live subscription.
                if (e.OldValue is INotifyCollectionChanged oldCollection)
                {
                    oldCollection.CollectionChanged -= control.LoggerFiles_CollectionChanged;
                }

                if (e.NewValue is INotifyCollectionChanged newCollection)
                {
                    newCollection.CollectionChanged += control.LoggerFiles_CollectionChanged;
                }
            }));

        public IEnumerable<LoggerFile> LoggerFiles
        {
            get => (IEnumerable<LoggerFile>)GetValue(LoggerFilesProperty);
            set => SetValue(LoggerFilesProperty, value);
        }

        private void LoggerFiles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Last() throws on an empty list, so the scroll is skipped when nothing is loaded.
            if (LoggerViewEntries.Count == 0)
            {
                return;
            }

            loggerEntriesListView.ScrollIntoView(LoggerViewEntries.Last());
        }

        public static readonly DependencyProperty LoggerLevelsProperty =
            DependencyProperty.Register("LoggerLevels",
                typeof(IEnumerable<LoggerLevel>), typeof(LoggerView),
                new PropertyMetadata(null, (s, e) =>
                {
                    if (s is not LoggerView control)
                    {
                        return;
                    }

                    if (e.OldValue is INotifyCollectionChanged oldCollection)
                    {
                        oldCollection.CollectionChanged -= control.LoggerLevels_CollectionChanged;
                    }

                    if (e.NewValue is INotifyCollectionChanged newCollection)
                    {
                        newCollection.CollectionChanged += control.LoggerLevels_CollectionChanged;
                    }

                    // Only levels present when the collection is assigned get LoggerLevel_Changed
                    // attached; a level added to the collection later is not subscribed here.
                    if (e.NewValue is IEnumerable<LoggerLevel> loggerLevels)
                    {
                        foreach (var loggerLevel in loggerLevels)
                        {
                            loggerLevel.LoggerLevelChanged += control.LoggerLevel_Changed;
                        }
                    }
                }));

        public IEnumerable<LoggerLevel> LoggerLevels
        {
            get => (IEnumerable<LoggerLevel>)GetValue(LoggerLevelsProperty);
            set => SetValue(LoggerLevelsProperty, value);
        }

        private void LoggerLevels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void LoggerLevel_Changed(object sender, EventArgs e)
        {
            if (sender is not LoggerLevel loggerLevel)
            {
                return;
            }

            // Bumping the version makes any text filter still running on the thread pool discard
            // its result at the version check in _filterTextBox_OnTextChanged.
            _filterVersion++;
            FilterByLevel();
            // Clears the text filter, so after a level toggle the list shows every entry of the
            // enabled levels.
            _filterTextBox.Text = string.Empty;
            RefreshUiBinding();
        }

        private void FilterByLevel()
        {
            var levelsEnabled = LoggerLevels.Where(l => l.IsEnabled);
            // Level names are compared in lower case, so an entry with Level "ERROR" is kept when
            // a level named "Error" is enabled. LoggerLevels must be set before this runs, because
            // Where is called on it directly.
            LoggerViewEntries = _allLoggerViewEntries.Where(entry => levelsEnabled.Select(level => level.LevelName.ToLower()).Contains(entry.Level.ToLower())).ToList();
        }

        private void RefreshUiBinding()
        {
            // List<T> raises no change notifications, so the ListView only picks up a new or
            // changed list when ItemsSource is reassigned.
            loggerEntriesListView.ItemsSource = LoggerViewEntries;
        }

        /// <summary>
        /// Detaches the collection-change handlers that the LoggerFiles and LoggerLevels property
        /// callbacks attached.
        /// </summary>
        private void LoggerView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (LoggerFiles is INotifyCollectionChanged loggerCollection)
            {
                loggerCollection.CollectionChanged -= LoggerFiles_CollectionChanged;
            }

            if (LoggerLevels is INotifyCollectionChanged logLevelCollection)
            {
                logLevelCollection.CollectionChanged -= LoggerLevels_CollectionChanged;
            }
        }

        public LoggerView()
        {
            InitializeComponent();
            // Both lists start empty, so Count, Clear and ToList calls made before any file is
            // loaded have a list to work on.
            LoggerViewEntries = [];
            _allLoggerViewEntries = [];
        }

        private LoggerFile _selectedLoggerFile;
        public LoggerFile SelectedLoggerFile
        {
            get => _selectedLoggerFile;
            // Assigning a file loads it at once, on the calling thread; the setter raises no
            // PropertyChanged.
            set
            {
                _selectedLoggerFile = value;
                LoadLoggerFile(_selectedLoggerFile);
            }
        }

        private string _filterText;
        public string FilterText
        {
            get => _filterText;
            set
            {
                _filterText = value;
            }
        }

        private void LoadLoggerFile(LoggerFile selectedLoggerFile)
        {
            // Clears both lists and detaches ItemsSource before parsing, so entries from the
            // previous file are not shown while the new one is read.
            _allLoggerViewEntries.Clear();
            LoggerViewEntries.Clear();
            loggerEntriesListView.ItemsSource = null;

            var origin = new DateTime(1970, 1, 1, 0, 0, 0, 0);

            var item = 1;

            try
            {
                // FileShare.ReadWrite lets the file be read while another process still has it
                // open for writing.
                var fileStream = new FileStream(selectedLoggerFile.Path, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
                var streamReader = new StreamReader(fileStream);
                // A log4j XML layout writes a run of event elements with no single root, so the
                // text is wrapped in one root element to make it parse as a document.
                var wrappedXml = "<root>" + streamReader.ReadToEnd() + "</root>";
                streamReader.Close();
                fileStream.Close();

                var xmlReader = new XmlTextReader(new StringReader(wrappedXml));
                // With namespaces off, prefixed names such as log4j:event are read as plain names,
                // even though the file never declares the log4j prefix.
                xmlReader.Namespaces = false;
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;

                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        if (xmlReader.Name == "log4j:event")
                        {
                            var loggerViewEntries = new LoggerViewEntry();

                            // Item is a 1-based sequence number in file order, counting only
                            // log4j:event elements.
                            loggerViewEntries.Item = item;


                            Double milliseconds = Convert.ToDouble(xmlReader.GetAttribute("timestamp"));

                            // The origin has an unspecified kind, which ToLocalTime treats as UTC;
                            // for example, 1000 becomes 00:00:01 on 1 January 1970 UTC, shown in
                            // local time.
                            loggerViewEntries.TimeStamp = origin.AddMilliseconds(milliseconds).ToLocalTime();
                            loggerViewEntries.Thread = xmlReader.GetAttribute("thread");
                            loggerViewEntries.Logger = xmlReader.GetAttribute("logger");
                            loggerViewEntries.Level = xmlReader.GetAttribute("level");

                            // Reads the event's child nodes until a node named log4j:event,
                            // normally this event's end tag, is reached.
                            while (xmlReader.Read())
                            {
                                if (xmlReader.Name == "log4j:event")
                                {
                                    break;
                                }
                                else if (xmlReader.Name == "log4j:message")
                                {
                                    // ReadString takes the element's text content and moves the
                                    // reader past it.
                                    loggerViewEntries.Message = xmlReader.ReadString();
                                }
                                else if (xmlReader.Name == "log4j:data")
                                {
                                    // Each log4j:data element carries a name/value pair; names
                                    // other than the five listed are ignored.
                                    switch (xmlReader.GetAttribute("name"))
                                    {
                                        case "log4jmachinename":
                                            loggerViewEntries.MachineName = xmlReader.GetAttribute("value");
                                            break;
                                        case "log4net:HostName":
                                            loggerViewEntries.HostName = xmlReader.GetAttribute("value");
                                            break;
                                        case "log4net:UserName":
                                            loggerViewEntries.UserName = xmlReader.GetAttribute("value");
                                            break;
                                        case "log4japp":
                                            loggerViewEntries.App = xmlReader.GetAttribute("value");
                                            break;
                                        case "LogDirectory":
                                            loggerViewEntries.LogDirectory = xmlReader.GetAttribute("value");
                                            break;
                                    }
                                }
                                else if (xmlReader.Name == "log4j:throwable")
                                {
                                    loggerViewEntries.Throwable = xmlReader.ReadString();
                                }
                                else if (xmlReader.Name == "log4j:locationInfo")
                                {
                                    loggerViewEntries.Class = xmlReader.GetAttribute("class");
                                    loggerViewEntries.Method = xmlReader.GetAttribute("method");
                                    loggerViewEntries.File = xmlReader.GetAttribute("file");
                                    loggerViewEntries.Line = xmlReader.GetAttribute("line");
                                }
                            }                            

                            // The entry is added after its child nodes are read, so it holds every
                            // field found before the closing tag.
                            LoggerViewEntries.Add(loggerViewEntries);

                            item++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read or parse failure is shown in a message box; entries parsed before the
                // failure are kept and still displayed below.
                MessageBox.Show(ex.ToString());
            }

            // ToList copies the parsed entries, so the later filters can replace LoggerViewEntries
            // without changing this unfiltered source.
            _allLoggerViewEntries = LoggerViewEntries.ToList();

            FilterByLevel();

            RefreshUiBinding();
        }

        /// <summary>
        /// The unfiltered entries of the current file; every level filter starts from this list.
        /// </summary>
        private List<LoggerViewEntry> _allLoggerViewEntries;

        private List<LoggerViewEntry> _loggerViewEntries;
        /// <summary>
        /// Raises PropertyChanged only when the list is replaced, not when items are added or
        /// cleared in place.
        /// </summary>
        public List<LoggerViewEntry> LoggerViewEntries
        {
            get => _loggerViewEntries;
            set
            {
                _loggerViewEntries = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Incremented by every level change and every filter-box change; a text-filter result is
        /// applied only if the counter has not moved since its task started.
        /// </summary>
        private int _filterVersion;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Captures the entries and text on the UI thread, filters a copy on the thread pool, and
        /// applies the result only if no newer change happened. Typing "a" then "ab" quickly gives
        /// versions 1 and 2; if the "a" task finishes last, 1 differs from 2 and its result is
        /// discarded.
        /// </summary>
        private async void _filterTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                FilterByLevel(); // Update UI filter first
                var entries = LoggerViewEntries.ToList();
                var text = textBox.Text;

                var version = ++_filterVersion;

                var filtered = await Task.Run(() => this.FilterByTextAsync(entries, text));

                if (version != _filterVersion)
                {
                    return;
                }

                LoggerViewEntries = filtered;

                RefreshUiBinding();
            }
        }

        /// <summary>
        /// Runs synchronously and is called through Task.Run above. Case-insensitive substring
        /// match on Message; empty text matches every entry, since Contains("") is true.
        /// </summary>
        public List<LoggerViewEntry> FilterByTextAsync(List<LoggerViewEntry> entries, string text)
        {
            return entries.Where(entry => entry.Message.ToLower().Contains(text.ToLower())).ToList();
        }
    }
}
