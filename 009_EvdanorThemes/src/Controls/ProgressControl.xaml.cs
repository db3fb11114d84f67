/*
 * Code-behind for the progress control; it only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Controls;

/// <summary>
/// Interaktionslogik für ProgressControl.xaml
/// </summary>
public partial class ProgressControl : UserControl
{
    public ProgressControl()
    {
        InitializeComponent();
    }
}
