using System.Security;
using System.Windows;

namespace Evdanor.Themes.Views.DependencyObjects;

/// <summary>
/// Attached property that carries a PasswordBox's SecureString, so a view model can bind the
/// password without a plain-text property (PasswordBox.SecurePassword cannot be bound).
/// </summary>
public static class PasswordBoxAttachedProperties
{
    public static readonly DependencyProperty EncryptedPasswordProperty =
        DependencyProperty.RegisterAttached("EncryptedPassword", typeof(SecureString), typeof(PasswordBoxAttachedProperties),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static SecureString GetEncryptedPassword(DependencyObject obj)
    {
        return (SecureString)obj.GetValue(EncryptedPasswordProperty);
    }

    public static void SetEncryptedPassword(DependencyObject obj, SecureString value)
    {
        obj.SetValue(EncryptedPasswordProperty, value);
    }
}
