/*
 * View model for an administrator password dialog that runs in one of two modes chosen at
 * construction. In set-password mode, OK accepts any non-empty password and returns it as plain
 * text in the result object. In check mode, OK decrypts the stored comparison password and closes
 * with Yes only when the entry matches. Otherwise the typed password is wiped and the dialog stays
 * open. Cancel always closes with Cancel. The view pushes the entered password into
 * PasswordSecureString, and IDataErrorInfo reports an empty entry as an error.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using Configuration = Evdanor.Config.Configuration;
using Evdanor.DialogService;
using Evdanor.DialogService.Components;
using Evdanor.Themes.Commands;

namespace Evdanor.Themes.Dialogs.ViewModels;

public class DialogAdminPasswordViewModel : DialogViewModelBase, IDataErrorInfo
{
    private ICommand okCommand;
    private ICommand cancelCommand;
    public bool IsSetPasswordContext;
    string ComparePassword;

    public ICommand OkCommand
    {
        get { return okCommand; }
        set { okCommand = value; }
    }

    public ICommand CancelCommand
    {
        get { return cancelCommand; }
        set { cancelCommand = value; }
    }

    public bool IsFocused = true;
    private string result = string.Empty;

    public DialogAdminPasswordViewModel(IDialogService dialogService, string message, bool isSetPasswordContext,
        string comparePassword = null) : base(dialogService)
    {
        IsSetPasswordContext = isSetPasswordContext;
        ComparePassword = comparePassword;
        okCommand = new RelayCommand(OnOkExecute);
        cancelCommand = new RelayCommand(OnCancelExecute);
    }

    //Schließt den Dialog mit einem negativen Ergebnis
    private void OnCancelExecute(object parameter)
    {
        // The command parameter must be a list whose second element is the dialog window; element
        // 0 is not read here.
        Window window = ((List<object>)parameter)[1] as Window;
        DialogMultiResult dialogResult = new DialogMultiResult();
        dialogResult.DialogResult = DialogResult.Cancel;
        CloseDialog(window, dialogResult);
    }

    private void OnOkExecute(object parameter)
    {
        // Any parameter other than a List<object>, including one that merely derives from it,
        // makes OK do nothing.
        if (parameter.GetType() != typeof(List<object>))
        {
            return;
        }

        Window window = (parameter as List<object>)[1] as Window;
        DialogMultiResult dialogResult = new DialogMultiResult();

        // In both modes an empty or missing password falls through without closing, so OK has no
        // visible effect until something is typed.
        if (IsSetPasswordContext)
        {
            // im SetPasswordkontext bedeutet ein nicht leeres Passwort, ein Administratorpasswort wird festgelegt
            if (PasswordSecureString != null && PasswordSecureString.Length > 0)
            {
                dialogResult.DialogResultObject = PasswordToUnsecureString(PasswordSecureString);
                dialogResult.DialogResult = DialogResult.Yes;
                dialogResult.ResultMessage = string.Empty;
                CloseDialog(window, dialogResult);
                return;
            }
        }
        else
        {
            if (PasswordSecureString != null && PasswordSecureString.Length > 0)
            {
                string compare = ComparePassword;
                // The decrypted value is the reference password. If decryption yields null or an
                // empty string, no comparison happens and the dialog stays open.
                compare = Configuration.Cryptor.DecryptMessage(compare, "CRYPT_KEY_PLACEHOLDER");
                if (!String.IsNullOrEmpty(compare))
                {
                    if (PasswordToUnsecureString(PasswordSecureString) == compare)
                    {
                        dialogResult.DialogResult = DialogResult.Yes;
                        CloseDialog(window, dialogResult);
                        return;
                    }
                    else
                    {
                        // On a mismatch the old buffer is cleared and disposed, then replaced by
                        // an empty one, so the next attempt starts blank.
                        PasswordSecureString.Clear();
                        PasswordSecureString.Dispose();
                        PasswordSecureString = new System.Security.SecureString();
                    }
                }
                
            }
        }
    }

    public string AdminPassword
    {
        get { return PasswordToUnsecureString(PasswordSecureString); }
        set
        {
            // A null, empty or whitespace value converts to null, which the PasswordSecureString
            // setter ignores, so assigning a blank AdminPassword keeps the current password.
            PasswordSecureString = PasswordToSecureString(value);
            OnPropertyChanged("AdminPassword");
        }
    }

    private System.Security.SecureString _password;

    public System.Security.SecureString PasswordSecureString
    {
        get { return _password; }
        set
        {
            if (value != null)
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }
    }

    /// <summary>
    /// Validation runs only for the PasswordSecureString column, marking it invalid while the
    /// secure string is null or has length zero.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            if (columnName == "PasswordSecureString")
            {
                if (PasswordSecureString == null || PasswordSecureString.Length == 0)
                {
                    result = "Ein leeres Passwort ist nicht erlaubt!";
                }
                else
                {
                    result = string.Empty;
                }
            }

            return result;
        }
    }

    public string Error => null;

    public static string PasswordToUnsecureString(System.Security.SecureString securePassword)
    {
        if (securePassword == null)
            return "";

        IntPtr unmanagedString = IntPtr.Zero;
        try
        {
            // The secure string is copied into an unmanaged Unicode buffer and read as a managed
            // string. The finally block zeroes and frees that buffer even if reading throws.
            unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
            return Marshal.PtrToStringUni(unmanagedString);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
        }
    }

    public static System.Security.SecureString PasswordToSecureString(string source)
    {
        // For example, "abc" becomes a three-character SecureString, while "   " returns null
        // instead of a secure string.
        if (string.IsNullOrWhiteSpace(source))
            return null;
        System.Security.SecureString result = new System.Security.SecureString();
        foreach (char c in source)
            result.AppendChar(c);
        return result;
    }
}
