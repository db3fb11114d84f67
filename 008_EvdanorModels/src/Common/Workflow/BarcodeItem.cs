/*
 * A barcode type together with an on/off flag, meant for data binding. Name is computed from
 * CodeType on every read through Helper.GetDescription and is never stored. Only IsEnabled raises
 * PropertyChanged, so a bound view is notified when the flag is toggled but not when CodeType
 * changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Evdanor.Models.Annotations;
using Evdanor.Models.Helpers;

namespace Evdanor.Models.Common.Workflow;

public class BarcodeItem : INotifyPropertyChanged
{
    private bool _isEnabled;

    public string Name => Helper.GetDescription(CodeType);

    public BarcodeType CodeType { get; set; }

    public bool IsEnabled
    {
        get => _isEnabled;

        set
        {
            _isEnabled = value;
            // Raised on every assignment, even when the value is unchanged.
            OnPropertyChanged("IsEnabled");
        }
    }

    public BarcodeItem()
    { }

    public BarcodeItem(BarcodeType codeType, bool isEnabled)
    {
        CodeType = codeType;
        // Uses the property rather than the field, so the event fires here too; no handler is
        // attached yet during construction.
        IsEnabled = isEnabled;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    public void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
