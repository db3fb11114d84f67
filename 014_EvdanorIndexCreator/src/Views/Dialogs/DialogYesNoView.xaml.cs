/*
 * Code-behind for a user control whose constructor only loads its paired XAML markup, with no
 * logic of its own.
 */
using Evdanor.RegisterCreator.Models;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.IndexCreator.Views.Dialogs
{
    /// <summary>
    /// Interaktionslogik für DialogYesNoView.xaml
    /// </summary>
    public partial class DialogYesNoView : UserControl
    {
        public DialogYesNoView()
        {
            InitializeComponent();
        }
    }
}
