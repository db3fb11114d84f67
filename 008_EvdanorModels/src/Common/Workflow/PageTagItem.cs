/*
 * A page tag with a description and a default marker. IsDefault can be set only through the
 * constructor or SetAsDefault.
 */
using Evdanor.Models.Annotations;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Evdanor.Models.Common.Workflow;

public class PageTagItem : INotifyPropertyChanged
{
    public string Tag { get; set; }
    public string Description { get; set; }

    public bool IsDefault { get; private set; }

    public PageTagItem(bool isDefault = false)
    {
        IsDefault = isDefault;
    }

    /// <summary>
    /// Only switches the marker on; no member sets it back to false. No PropertyChanged is raised,
    /// so bound views do not see the change.
    /// </summary>
    public void SetAsDefault()
    {
        IsDefault = true;
    }
    
    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
