using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Evdanor.Themes.Models;

/// <summary>
/// Plain key/text/enabled holder for list entries. Setting a property does not raise
/// PropertyChanged, so bound views only see values present when binding happens.
/// </summary>
public class ComboBoxItem<T> : INotifyPropertyChanged where T : struct
{
    #region Properties
    public T Key { get; set; }
    public string Value { get; set; }
    public bool IsEnabled { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ComboBoxItem&lt;T&gt;"/> class.
    /// </summary>
    public ComboBoxItem()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComboBoxItem&lt;T&gt;"/> class.
    /// </summary>
    /// <param name="key">The key.</param>
    public ComboBoxItem(T key)
    {
        Key = key;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComboBoxItem&lt;T&gt;"/> class.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    public ComboBoxItem(T key, string value)
    {
        Key = key;
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComboBoxItem&lt;T&gt;"/> class.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
    public ComboBoxItem(T key, string value, bool isEnabled)
    {
        Key = key;
        Value = value;
        IsEnabled = isEnabled;
    }

    #endregion
}
