/*
 * Code-behind for a page-style user control; the constructor only loads the XAML, so the page's
 * behaviour lives in markup.
 */
using Evdanor.RegisterCreator.Models;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.IndexCreator.Views.UserControls
{
    /// <summary>
    /// Interaktionslogik für CreatePdfPage.xaml
    /// </summary>
    public partial class CreatePdfPage : UserControl
    {
        public CreatePdfPage()
        {
            InitializeComponent();
        }
    }
}
