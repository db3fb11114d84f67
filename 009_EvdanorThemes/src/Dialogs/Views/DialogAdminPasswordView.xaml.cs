/*
 * Code-behind for the admin password view: it focuses the password box when the window loads and
 * copies the box's secure password into an attached property whenever it changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evdanor.Themes.Views.DependencyObjects;

namespace Evdanor.Themes.Dialogs.Views;

/// <summary>
/// Interaktionslogik für DialogAdminPasswordView.xaml
/// </summary>
public partial class DialogAdminPasswordView : UserControl
{
    public DialogAdminPasswordView()
    {
        InitializeComponent();
    }

    public void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
        FocusInputfield();
    }

    public void FocusInputfield()
    {
        pwBox.Focus();
    }

    private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
    {
        PasswordBox box = sender as PasswordBox;
        // PasswordBox offers no bindable password property, so each change is pushed through the
        // EncryptedPassword attached property instead.
        PasswordBoxAttachedProperties.SetEncryptedPassword(box, box.SecurePassword);
    }

    private void PwBox_KeyDown(object sender, KeyEventArgs e)
    {
    }
}
