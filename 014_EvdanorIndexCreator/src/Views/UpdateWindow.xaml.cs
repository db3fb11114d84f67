/*
 * Window comparing the running version with an offered update. The second constructor turns both
 * versions into display strings and keeps the full update info, while the parameterless
 * constructor leaves the preset VersionInfo in place. Both constructors create the close command
 * before InitializeComponent, so it already exists when the markup loads. Hyperlink clicks are
 * passed to the system shell instead of being navigated inside the window.
 */
using Evdanor.ApiClient.Models;
using Evdanor.Themes.Commands;
using System;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Version = System.Version;

namespace Evdanor.IndexCreator.Views
{
    /// <summary>
    /// Interaktionslogik für UpdateWindow.xaml
    /// </summary>
    public partial class UpdateWindow : Window
    {

        public string LocalVersion { get; private set; }
        public string AvailableVersion { get; private set; }
        /// <summary>
        /// Only the parameterless constructor keeps this preset value; the other constructor
        /// replaces it, with null if null is passed.
        /// </summary>
        public UpdateCheckVersionInfo VersionInfo { get; private set; } = new UpdateCheckVersionInfo("test", "test", Version.Parse("1.0.1.0"), new Uri("https://updates.example/x.zip"), new Uri("https://updates.example"));
        public ICommand CloseCommand { get; private set; }


        public UpdateWindow()
        {
            InitCommands();
            InitializeComponent();
        }

        public UpdateWindow(Version localVersion, UpdateCheckVersionInfo updateCheckVersionInfo)
        {
            // localVersion must not be null, since ToString is called on it directly.
            LocalVersion = localVersion.ToString();
            // Null-conditional access leaves AvailableVersion null when either the info or its
            // Version is missing.
            AvailableVersion = updateCheckVersionInfo?.Version?.ToString();
            VersionInfo = updateCheckVersionInfo;
            InitCommands();
            InitializeComponent();
        }


        private void InitCommands()
        {
            CloseCommand = new RelayCommand(CloseCommandExecute);
        }

        private void CloseCommandExecute(object obj)
        {
            Close();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the OS open the URI with its default handler; setting Handled
            // stops WPF from trying to navigate itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
