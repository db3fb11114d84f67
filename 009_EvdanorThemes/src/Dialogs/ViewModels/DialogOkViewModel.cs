/*
 * Backs a dialog with a single OK command that closes the window passed as the command parameter,
 * reporting DialogResult.Ok through the base CloseDialog.
 */
using System.Windows;
using System.Windows.Input;
using Evdanor.DialogService;
using Evdanor.DialogService.Components;
using Evdanor.Themes.Commands;

namespace Evdanor.Themes.Dialogs.ViewModels;

/// <summary>
/// DialogOkViewModel
/// </summary>
public class DialogOkViewModel : DialogViewModelBase
{
    private ICommand _okCommand;

    public ICommand OkCommand
    {
        get { return _okCommand; }
        set { _okCommand = value; }
    }

    public DialogOkViewModel(IDialogService dialogService, string message) : base(dialogService)
    {
        _okCommand = new RelayCommand(OnOkClicked);
    }

    private void OnOkClicked(object parameter)
    {
        // A parameter that is not a Window reaches CloseDialog as null through the as cast.
        CloseDialog(parameter as Window, new DialogMultiResult(DialogResult.Ok));
    }
}
