/*
 * Page that loads its XAML and then starts its view model once, when the control raises
 * Initialized.
 */
using Evdanor.IndexCreator.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.IndexCreator.Views.UserControls
{
    /// <summary>
    /// Interaktionslogik für StructureSelectionPage.xaml
    /// </summary>
    public partial class StructureSelectionPage : UserControl
    {
        public StructureSelectionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext must already be a StructureSelectionViewModel here, otherwise the cast
        /// throws.
        /// </summary>
        private void StructureSelectionPage_OnInitialized(object sender, EventArgs e)
        {
            ((StructureSelectionViewModel)DataContext).Init();
        }
    }
}
