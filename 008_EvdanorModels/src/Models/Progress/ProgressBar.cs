/*
 * Bindable progress state: value, visibility and indeterminate mode. Each setter stores its value
 * and then raises PropertyChanged, even when the value is unchanged. This lets bound UI elements
 * refresh on every assignment.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Evdanor.Models.Annotations;

namespace Evdanor.Models.Models.Progress;

public class ProgressBar : INotifyPropertyChanged
{
    private int _value;

    private bool _isVisible;

    private bool _isIndeterminate;

    public event PropertyChangedEventHandler PropertyChanged;

    public int Value
    {
        get => _value;
        set
        {
            _value = value;
            OnPropertyChanged(nameof(Value));
        }
    }

    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            _isVisible = value;
            OnPropertyChanged(nameof(IsVisible));
        }
    }

    public bool IsIndeterminate
    {
        get => _isIndeterminate;
        set
        {
            _isIndeterminate = value;
            OnPropertyChanged(nameof(IsIndeterminate));
        }
    }

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // With no subscribers the handler is null and nothing is raised.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
