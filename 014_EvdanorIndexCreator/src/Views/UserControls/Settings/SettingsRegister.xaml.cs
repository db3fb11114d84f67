using Evdanor.RegisterCreator.Models;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.IndexCreator.Views.UserControls.Settings
{
    /// <summary>
    /// Interaktionslogik für SettingsRegister.xaml
    /// </summary>
    public partial class SettingsRegister : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; behaviour lives in the bound view model.
        /// </summary>
        public SettingsRegister()
        {
            InitializeComponent();
        }
    }
}
