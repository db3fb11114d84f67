/*
 * Code-behind for the OK dialog view; it only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Dialogs.Views;

/// <summary>
/// Interaktionslogik für DialogOkView.xaml
/// </summary>
public partial class DialogOkView : UserControl
{
    public DialogOkView()
    {
        InitializeComponent();
    }
}
