using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Evdanor.Themes.Models;

/// <summary>
/// Wraps a list of key/text pairs for binding and keeps the selected pair and the selected key in
/// step; either property can be set by the view.
/// </summary>
public class ComboBox3<T> : INotifyPropertyChanged where T : struct
{
    private KeyValuePair<T, string> _comboBoxSelectedItem;
    private T _selectedItem;

    /// <summary>
    /// Gets or sets the combo box selected item.
    /// </summary>
    /// <value>The combo box selected item.</value>
    public KeyValuePair<T, string> ComboBoxSelectedItem
    {
        get { return _comboBoxSelectedItem; }
        set
        {
            _comboBoxSelectedItem = value;
            // Goes through the SelectedItem setter, which rebuilds the pair from the items source
            // and raises both change notifications and SelectedItemChanged.
            SelectedItem = ComboBoxSelectedItem.Key;
            OnPropertyChanged("ComboBoxSelectedItem");
        }
    }

    /// <summary>
    /// Gets or sets the selected item.
    /// </summary>
    /// <value>The selected item.</value>
    public T SelectedItem
    {
        get { return _selectedItem; }
        set
        {
            _selectedItem = value;

            // Keys are matched by their ToString text, so two different keys with the same text
            // resolve to the first one added.
            var value2 = ComboBoxItemsSource.FirstOrDefault(t => t.Key.ToString() == SelectedItem.ToString());
            // When no item matches, FirstOrDefault yields a default pair, so the stored pair keeps
            // the key but its text is null.
            _comboBoxSelectedItem = new KeyValuePair<T, string>(SelectedItem, value2.Value);

            OnPropertyChanged("SelectedItem");
            OnPropertyChanged("ComboBoxSelectedItem");
            // Passes the found key, not the assigned value; on no match this is default(T).
            OnSelectedItemChanged(typeof(ComboBox<T>), value2.Key);
        }
    }

    /// <summary>
    /// Fires, when the selected Item in the combo box has changed.
    /// </summary>
    public event EventHandler<T> SelectedItemChanged;

    private void OnSelectedItemChanged(object sender, T e)
    {
        SelectedItemChanged?.Invoke(typeof(ComboBox<T>), e);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }


    /// <summary>
    /// Gets the combo box items source.
    /// </summary>
    /// <value>The combo box items source.</value>
    public ObservableCollection<KeyValuePair<T, string>> ComboBoxItemsSource { get; } = new();


    /// <summary>
    /// The display text is the key's ToString, e.g. an enum member shows its name.
    /// </summary>
    public void AddItem(T item)
    {
        ComboBoxItemsSource.Add(new KeyValuePair<T, string>(item, item.ToString()));
    }

    public void AddItem(T item, string itemText)
    {
        ComboBoxItemsSource.Add(new KeyValuePair<T, string>(item, itemText));
    }

    public void ClearItems()
    {
        ComboBoxItemsSource.Clear();
    }

}
