using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Evdanor.Themes.Models;

namespace Evdanor.Themes.Controls;

/// <summary>
/// Interaktionslogik für LicenseUserControl.xaml
/// </summary>
public partial class LicenseUserControl : UserControl
{
    /// <summary>
    /// Holds the licence shown by this control; null by default.
    /// </summary>
    public static readonly DependencyProperty LicenseInfoProperty =
        DependencyProperty.Register(
            "LicenseInfo", //First parameter: Name of the DependencyProperty 
            typeof(LicenseInfo), //The type of the dependencyproperty 
            typeof(LicenseUserControl), // The type of the class where the dependencyproperty has to be declared
            new PropertyMetadata(null) //The property metadata
            );

    public LicenseInfo LicenseInfo
    {
        get { return (LicenseInfo)GetValue(LicenseInfoProperty); }
        set { SetValue(LicenseInfoProperty, value); }
    }


    public LicenseUserControl()
    {
        InitializeComponent();
        // Sample data for the designer only; at run time the licence comes through the binding.
        if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
        {
            this.LicenseInfo = new LicenseInfo()
            {
                LicenseKey = "abcdefghijklmnopqrstuvwxyz0123456789",
                LicenseDescription = "nix"
            };
        }
    }
}
