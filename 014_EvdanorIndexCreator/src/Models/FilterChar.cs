using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Evdanor.IndexCreator.Models;

/// <summary>
/// One letter of the selection page's letter filter: enabled when a client name starts with it,
/// checked while it filters.
/// </summary>
public class FilterChar : INotifyPropertyChanged
{
    private bool _isChecked;

    public char Char { get; }

    public bool IsEnabled { get; }

    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            _isChecked = value;
            OnPropertyChanged();
        }
    }

    public FilterChar(char c, bool isEnabled, bool isChecked)
    {
        Char = c;
        IsEnabled = isEnabled;
        _isChecked = isChecked;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
