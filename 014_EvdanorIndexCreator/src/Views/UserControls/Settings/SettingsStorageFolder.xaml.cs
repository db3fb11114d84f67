/*
 * Lets the user pick a storage folder through a folder browser dialog opened by a button click.
 * The chosen path goes into a private dependency property bound two-way to SelectedFolder on the
 * DataContext, which is captured once in the constructor after InitializeComponent.
 */
using Ookii.Dialogs.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;

namespace Evdanor.IndexCreator.Views.UserControls.Settings
{
    /// <summary>
    /// Interaktionslogik für SettingsStorageFolder.xaml
    /// </summary>
    public partial class SettingsStorageFolder : UserControl
    {
        private static readonly DependencyProperty _dpSelectedFolder =
            DependencyProperty.Register("SelectedFolder", typeof(string),
                typeof(SettingsStorageFolder));

        public SettingsStorageFolder()
        {
            InitializeComponent();

            SetBindingSelectedFolder();
        }

        private void SetBindingSelectedFolder()
        {
            // The binding's Source is fixed to the DataContext present at construction, so a
            // DataContext set afterwards is not followed.
            Binding binding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("SelectedFolder"),
                Source = DataContext,
                Mode = System.Windows.Data.BindingMode.TwoWay
            };
            BindingOperations.SetBinding(this, _dpSelectedFolder, binding);
        }

        private void OpenFolderDialog()
        {
            // ShowNewFolderButton lets the user create the target folder from inside the dialog;
            // if the dialog is cancelled, the bound value is left unchanged.
            VistaFolderBrowserDialog dialog = new VistaFolderBrowserDialog();
            dialog.ShowNewFolderButton = true;
            if (dialog.ShowDialog() == true)
            {
                string selectedFolder = dialog.SelectedPath;
                SetValue(_dpSelectedFolder, selectedFolder);
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            OpenFolderDialog();
        }
    }
}
