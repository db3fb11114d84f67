/*
 * View model for a yes/no dialog with fixed captions. YesCommand and NoCommand each close the
 * window passed as the command parameter via the base CloseDialog, returning DialogResult.Yes or
 * DialogResult.No.
 */
using Evdanor.DialogService;
using Evdanor.DialogService.Components;
using System.Windows.Input;
using System.Windows;
using Evdanor.Themes.Commands;

namespace Evdanor.Themes.Dialogs.ViewModels;

public class DialogYesNoViewModel : DialogViewModelBase
{
    private ICommand _yesCommand;
    private ICommand _noCommand;

    public ICommand YesCommand
    {
        get { return _yesCommand; }
        set { _yesCommand = value; }
    }

    public ICommand NoCommand
    {
        get { return _noCommand; }
        set { _noCommand = value; }
    }

    public DialogYesNoViewModel(IDialogService dialogService, string message) : base(dialogService)
    {
        _yesCommand = new RelayCommand(OnYesClicked);
        _noCommand = new RelayCommand(OnNoClicked);
    }

    /// <summary>
    /// Both handlers differ only in the DialogResult value they wrap in the DialogMultiResult.
    /// </summary>
    private void OnYesClicked(object parameter)
    {
        CloseDialog(parameter as Window, new DialogMultiResult(DialogResult.Yes));
    }

    private void OnNoClicked(object parameter)
    {
        CloseDialog(parameter as Window, new DialogMultiResult(DialogResult.No));
    }
}
