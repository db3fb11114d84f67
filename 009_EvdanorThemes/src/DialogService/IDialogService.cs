using Evdanor.DialogService.Components;

namespace Evdanor.DialogService;

/// <summary>
/// Shows a dialog view model in a modal window and returns what it was closed with.
/// </summary>
public interface IDialogService
{
    DialogMultiResult OpenDialog(DialogViewModelBase viewModel);
}
