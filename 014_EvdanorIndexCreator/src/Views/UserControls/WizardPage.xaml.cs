/*
 * Code-behind for a wizard-style user control whose constructor only loads the XAML; it adds no
 * handlers or properties.
 */
using Evdanor.RegisterCreator.Models;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.IndexCreator.Views.UserControls
{
    /// <summary>
    /// Interaktionslogik für WizardPage.xaml
    /// </summary>
    public partial class WizardPage : UserControl
    {
        public WizardPage()
        {
            InitializeComponent();
        }

       

    }
}
