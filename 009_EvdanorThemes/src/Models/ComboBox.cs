/*
 * Keeps a list of value/text pairs for combo-box binding in step with a selected value, raising
 * PropertyChanged so bound views refresh. ComboBox<T> stores plain KeyValuePair entries, while
 * ComboBox2<T> stores ComboBoxItem<T> entries that can carry an enabled flag and also raises
 * SelectedItemChanged. In both, setting the list-side selection goes through SelectedItem, which
 * finds the matching entry in ComboBoxItemsSource, so items should be added before a selection is
 * set.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Evdanor.Themes.Models;

public class ComboBox<T> : INotifyPropertyChanged where T : struct
{
    private KeyValuePair<T, string> _comboBoxSelectedItem;
    private T _selectedItem;
    public KeyValuePair<T, string> ComboBoxSelectedItem
    {
        get { return _comboBoxSelectedItem; }
        set
        {
            _comboBoxSelectedItem = value;
            // Going through SelectedItem rebuilds the stored pair from the list, so the text kept
            // comes from ComboBoxItemsSource rather than from the assigned pair; PropertyChanged
            // fires twice, first for SelectedItem and then for this property.
            SelectedItem = ComboBoxSelectedItem.Key;
            OnPropertyChanged();
        }
    }

    public ObservableCollection<KeyValuePair<T, string>> ComboBoxItemsSource { get; } = new();

    public T SelectedItem
    {
        get => _selectedItem;
        set
        {
            _selectedItem = value;
            // Entries are matched by comparing ToString() results, so the first entry whose key
            // prints the same wins; when none matches, FirstOrDefault yields a default pair whose
            // text is null.
            var comboBoxItem = ComboBoxItemsSource.FirstOrDefault(t => t.Key.ToString() == SelectedItem.ToString());
            // The field is written directly, so only SelectedItem's change is announced here, not
            // ComboBoxSelectedItem's.
            _comboBoxSelectedItem = new KeyValuePair<T, string>(SelectedItem, comboBoxItem.Value);
            OnPropertyChanged();
        }
    }

    public void AddItem(T item)
    {
        // The shown text is the value's own ToString(), e.g. an enum member's name.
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

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}

/// <summary>
/// only for structs
/// </summary>
/// <typeparam name="T"></typeparam>
public class ComboBox2<T> : INotifyPropertyChanged where T : struct
{
    private ComboBoxItem<T> _comboBoxSelectedItem;
    private T _selectedItem;
    public ComboBoxItem<T> ComboBoxSelectedItem
    {
        get { return _comboBoxSelectedItem; }
        set
        {
            _comboBoxSelectedItem = value;
            SelectedItem = ComboBoxSelectedItem.Key;
            OnPropertyChanged();
        }
    }

    public ObservableCollection<ComboBoxItem<T>> ComboBoxItemsSource { get; } = new();

    public event EventHandler<T>? SelectedItemChanged;
    private void OnSelectedItemChanged(object? sender,T e)
    {
        // The sender argument is ignored; handlers receive the Type object of ComboBox<T>, not
        // this instance.
        SelectedItemChanged?.Invoke(typeof(ComboBox<T>), e);
    }

    [AllowNull]
    public T SelectedItem
    {
        get => _selectedItem;
        set
        {
            _selectedItem = value;
            // Same string-form lookup as in ComboBox<T>; a null result leaves the stored item
            // without text.
            ComboBoxItem<T>? comboBoxItem = ComboBoxItemsSource.FirstOrDefault(t => t.Key.ToString() == SelectedItem.ToString());
            _comboBoxSelectedItem = new ComboBoxItem<T>(SelectedItem, comboBoxItem?.Value);
            OnPropertyChanged();
            // The event fires only when a list entry matched, and it passes that entry's key.
            if (comboBoxItem != null)
            {
                OnSelectedItemChanged(typeof(ComboBox<T>), comboBoxItem.Key);
            }

        }
    }


    public void AddItem(T item)
    {
        ComboBoxItemsSource.Add(new ComboBoxItem<T>(item, item.ToString()));
    }

    public void AddItem(T item, string itemText)
    {
        ComboBoxItemsSource.Add(new ComboBoxItem<T>(item, itemText));
    }
    public void AddItem(T item, string itemText, bool isEnabled)
    {
        ComboBoxItemsSource.Add(new ComboBoxItem<T>(item, itemText, isEnabled));
    }

    public void ClearItems()
    {
        ComboBoxItemsSource.Clear();
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
