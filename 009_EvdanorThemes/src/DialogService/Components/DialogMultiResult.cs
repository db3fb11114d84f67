namespace Evdanor.DialogService.Components;

/// <summary>
/// What a dialog hands back: the button, an optional object (e.g. the new password) and an
/// optional message.
/// </summary>
public class DialogMultiResult
{
    public DialogResult DialogResult { get; set; }
    public object DialogResultObject { get; set; }
    public string ResultMessage { get; set; }

    public DialogMultiResult()
    {
    }

    public DialogMultiResult(DialogResult dialogResult)
    {
        DialogResult = dialogResult;
    }
}
