/*
 * Code-behind for the dialog host window; it only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Dialogs;

/// <summary>
/// Interaktionslogik für DialogWindow.xaml
/// </summary>
public partial class DialogWindow : Window
{
    public DialogWindow()
    {
        InitializeComponent();
    }
}
