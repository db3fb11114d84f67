/*
 * Code-behind for an info dialog whose CloseCommand closes the window.
 */
using System.Windows;
using System.Windows.Input;
using Evdanor.IndexCreator.ViewModels;
using Evdanor.Themes.Commands;

#nullable disable

namespace Evdanor.IndexCreator.Views
{
    public partial class InfoWindow : Window
    {
        public ICommand CloseCommand { get; private set; }

        public InfoWindow()
        {
            // Created before InitializeComponent so XAML bindings find CloseCommand already set;
            // the property raises no change notification.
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
    }
}
