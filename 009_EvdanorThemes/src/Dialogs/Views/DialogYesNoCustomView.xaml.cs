/*
 * Code-behind for the custom yes/no dialog view; it only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Dialogs.Views;

/// <summary>
/// Interaktionslogik für DialogYesNoCustomView.xaml
/// </summary>
public partial class DialogYesNoCustomView : UserControl
{
    public DialogYesNoCustomView()
    {
        InitializeComponent();
    }
}
