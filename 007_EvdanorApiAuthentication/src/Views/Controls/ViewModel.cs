namespace Evdanor.ApiAuthentication.Views.Controls;

/// <summary>
/// Data context of the WebView2 login window. Value follows the address the browser shows (the
/// window binds WebView2.Source to it one way to the source, so it never sets the address itself).
/// </summary>
public class ViewModel<T>
{
    public ViewModel(T value)
    {
        Value = value;
    }

    public T Value { get; set; }
}
