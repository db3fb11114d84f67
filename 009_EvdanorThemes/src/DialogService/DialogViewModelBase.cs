using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Evdanor.DialogService.Components;
using Evdanor.Models.Annotations;

namespace Evdanor.DialogService;

/// <summary>
/// Base of the dialog view models: keeps the service that opened it and the result the dialog
/// was closed with.
/// </summary>
public abstract class DialogViewModelBase : INotifyPropertyChanged
{
    protected IDialogService DialogService { get; }

    /// <summary>
    /// Null until CloseDialog runs, so a window closed by its title bar leaves it null.
    /// </summary>
    public DialogMultiResult DialogMultiResult { get; private set; }

    protected DialogViewModelBase(IDialogService dialogService)
    {
        DialogService = dialogService;
    }

    /// <summary>
    /// Stores the result and closes the dialog window.
    /// </summary>
    public void CloseDialog(Window window, DialogMultiResult result)
    {
        DialogMultiResult = result;
        window?.Close();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
