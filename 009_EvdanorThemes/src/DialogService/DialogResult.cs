namespace Evdanor.DialogService;

/// <summary>
/// The button a dialog was closed with.
/// </summary>
public enum DialogResult
{
    Ok,
    Yes,
    No,
    Cancel
}
