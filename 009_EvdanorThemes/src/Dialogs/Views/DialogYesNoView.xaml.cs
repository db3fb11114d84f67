/*
 * Code-behind for the yes/no dialog view; it only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Dialogs.Views;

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
