/*
 * Lets the user choose a logo file path, either by dropping a file onto the panel or by clicking
 * to open a file dialog. Either way the path is written into a private dependency property that is
 * bound two-way to SelectedLogoFile on the DataContext, so the choice reaches that object. The
 * binding is made once in the constructor, after InitializeComponent, against whatever DataContext
 * is set at that moment.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Evdanor.IndexCreator.Views.UserControls.Settings
{
    public partial class SettingsLogo : UserControl
    {
        private static readonly DependencyProperty _dpSelectedLogo =
            DependencyProperty.Register("SelectedLogoFile", typeof(string),
                typeof(SettingsLogo));

        public SettingsLogo()
        {
            InitializeComponent();
            SetBindingSelectedLogo();
        }

        private void SetBindingSelectedLogo()
        {
            // Source is the DataContext object captured now, so a DataContext assigned or replaced
            // later is not picked up by this binding.
            Binding binding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("SelectedLogoFile"),
                Source = DataContext,
                Mode = BindingMode.TwoWay
            };
            BindingOperations.SetBinding(this, _dpSelectedLogo, binding);

        }

        private void LogoPanel_OnDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var paths = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (paths != null)
                {
                    // Only the first dropped path is used; any further files in the same drop are
                    // ignored.
                    SetValue(_dpSelectedLogo, paths[0]);
                }
            }
        }

        private void UIElement_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = false;
            dialog.InitialDirectory =
                Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            // The image filter also accepts .jpeg and .tiff, although its label lists only the
            // shorter extensions.
            dialog.Filter = "Bilddateien (*.jpg;*.png;*.tif;*.svg)|*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.svg|Alle Dateien (*.*)|*.*";
            if (dialog.ShowDialog() == true)
            {
                SetValue(_dpSelectedLogo, dialog.FileName);
            }
        }
    }
}
