/*
 * Forwards keyboard and load events from the window into its DataContext. Three private dependency
 * properties are bound OneWayToSource to the view-model properties PressedKey, KeyEventArgs and
 * ViewLoaded. The event handlers only set those dependency properties, and the bindings write each
 * new value through to the view model.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Evdanor.IndexCreator.ViewModels;

namespace Evdanor.IndexCreator.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Registered with the owner MainWindow and used only as a binding target, never read back.
        /// </summary>
        private static readonly DependencyProperty _dpPressedKey =
            DependencyProperty.Register("PressedKey", typeof(Key), typeof(MainWindow));

        private static readonly DependencyProperty _dpKeyEventArgs =
            DependencyProperty.Register(nameof(KeyEventArgs), typeof(KeyEventArgs), typeof(MainWindow));

        private static readonly DependencyProperty _dpViewLoaded =
            DependencyProperty.Register("ViewLoaded", typeof(RoutedEventArgs), typeof(MainWindow));

        public MainWindow()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that DataContext is whatever the XAML assigned by
            // then.
            SetBindingPressedKey();
            SetBindingKeyEventArgs();
            SetBindingViewLoaded();
        }

        private void SetBindingPressedKey()
        {
            // Source is the DataContext object at this moment, not a live link; a DataContext
            // assigned later is not picked up by this binding.
            var binding = new Binding
            {
                Path = new PropertyPath("PressedKey"),
                Source = DataContext,
                Mode = BindingMode.OneWayToSource,
            };

            BindingOperations.SetBinding(this, _dpPressedKey, binding);
        }

        private void SetBindingKeyEventArgs()
        {
            var binding = new Binding
            {
                Path = new PropertyPath(nameof(KeyEventArgs)),
                Source = DataContext,
                Mode = BindingMode.OneWayToSource,
            };

            BindingOperations.SetBinding(this, _dpKeyEventArgs, binding);
        }

        private void SetBindingViewLoaded()
        {
            var binding = new Binding
            {
                Path = new PropertyPath("ViewLoaded"),
                Source = DataContext,
                Mode = BindingMode.OneWayToSource
            };

            BindingOperations.SetBinding(this, _dpViewLoaded, binding);
        }

        private void MainWindow_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Both values are pushed on every KeyDown, the key first and then the full event args.
            SetValue(_dpPressedKey, e.Key);
            SetValue(_dpKeyEventArgs, e);
        }

        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Passes the Loaded event args through ViewLoaded so the view model learns when the
            // window has loaded.
            SetValue(_dpViewLoaded, e);
        }
    }
}
