/*
 * Handles file exchange for a table-of-contents settings panel. A drag zone offers the view
 * model's current text configuration to other applications as a file-drop payload. A drop zone
 * receives a file either by drag and drop or through an open dialog, and a Save As button asks for
 * a target path. Dropped or opened paths go into DroppedFile and save targets go into SaveAsFile;
 * both dependency properties are bound two-way to the DataContext captured in the constructor. The
 * handlers cast DataContext to SettingsTocViewModel, so they require that type.
 */
using Microsoft.Win32;
using Evdanor.IndexCreator.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Evdanor.IndexCreator.Views.UserControls.Settings
{
    /// <summary>
    /// Interaktionslogik für SettingsToc.xaml
    /// </summary>
    public partial class SettingsToc : UserControl
    {
        /// <summary>
        /// Mouse position at the last left-button press on the drag zone; the mouse-move handler
        /// measures drag distance from this point.
        /// </summary>
        private Point _start;
        private static readonly DependencyProperty _dpDroppedFile =
            DependencyProperty.Register("DroppedFile", typeof(string),
                typeof(SettingsToc));

        private static readonly DependencyProperty _dpSaveAsFile =
            DependencyProperty.Register("SaveAsFile", typeof(string),
                typeof(SettingsToc));

        public SettingsToc()
        {
            InitializeComponent();
            SetBindingDroppedFile();
            SetBindingSaveAsFile();
        }

        private void SetBindingDroppedFile()
        {
            // Bound to the DataContext present at construction; a DataContext replaced later keeps
            // receiving nothing from this control.
            Binding binding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("DroppedFile"),
                Source = DataContext,
                Mode = BindingMode.TwoWay
            };
            BindingOperations.SetBinding(this, _dpDroppedFile, binding);
        }

        private void SetBindingSaveAsFile()
        {
            Binding binding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("SaveAsFile"),
                Source = DataContext,
                Mode = BindingMode.TwoWay
            };
            BindingOperations.SetBinding(this, _dpSaveAsFile, binding);
        }

        private void DragZone_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _start = e.GetPosition(null);
        }

        private void DragZone_OnMouseMove(object sender, MouseEventArgs e)
        {
            // This runs on every mouse move over the zone, even when no drag starts, and the cast
            // throws if DataContext is not a SettingsTocViewModel.
            var sentence = ((SettingsTocViewModel)DataContext).GetCurrentTextsConfig();
            string[] textConfigContent = new[] { sentence };
            // Get the current mouse position
            Point mousePosition = e.GetPosition(null);
            Vector diff = _start - mousePosition;

            // A drag starts only while the left button is held and the pointer has moved past the
            // system threshold on both axes; a purely horizontal or purely vertical move does not
            // start one.
            if (e.LeftButton == MouseButtonState.Pressed &&
                Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                // The configuration text is offered as the single entry of a FileDrop list, so a
                // drop target receives it in the same form as a dropped path.
                DataObject data = new DataObject(DataFormats.FileDrop, textConfigContent);
                // DoDragDrop blocks until the user drops or cancels, offering only a copy effect.
                DragDrop.DoDragDrop(this, data, DragDropEffects.Copy);
            }
        }

        private void DropZone_OnDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var paths = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (paths != null)
                {
                    // As with the dialog path below, only the first dropped entry is stored in
                    // DroppedFile.
                    SetValue(_dpDroppedFile, paths[0]);
                }
            }
        }

        private void DropZone_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            SettingsTocViewModel viewModel = (SettingsTocViewModel)DataContext;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = false;
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            // The file filter comes from the view model, so the accepted file types are set there
            // and not in this view.
            dialog.Filter = viewModel.DropZoneFilter;
            if (dialog.ShowDialog() == true)
            {
                SetValue(_dpDroppedFile, dialog.FileName);
            }
        }

        private void SaveAs_OnClick(object sender, RoutedEventArgs e)
        {
            SettingsTocViewModel viewModel = (SettingsTocViewModel)DataContext;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            dialog.Filter = viewModel.SaveAsDialogFilter;
            // The view model also supplies the suggested file name, which the user can change
            // before confirming.
            dialog.FileName = viewModel.SaveAsDialogFileName;
            if (dialog.ShowDialog() == true)
            {
                // Setting the bound property hands the chosen path to the view model's SaveAsFile;
                // a cancelled dialog leaves it as it was.
                SetValue(_dpSaveAsFile, dialog.FileName);
            }
        }
    }
}
