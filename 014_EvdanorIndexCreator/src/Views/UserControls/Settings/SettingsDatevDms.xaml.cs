/*
 * Code-behind for a second settings user control; it only calls InitializeComponent and adds no
 * event handlers or properties of its own.
 */
using Evdanor.RegisterCreator.Models;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.IndexCreator.Views.UserControls.Settings
{
    /// <summary>
    /// Interaktionslogik für SettingsDatevDms.xaml
    /// </summary>
    public partial class SettingsDatevDms : UserControl
    {
        public SettingsDatevDms()
        {
            InitializeComponent();
        }
    }
}
