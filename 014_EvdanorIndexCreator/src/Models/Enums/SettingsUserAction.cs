namespace Evdanor.IndexCreator.Models.Enums;

/// <summary>
/// Represents the user's chosen action within the settings view when handling logos,
/// including options for none, deletion, or uploading.
/// </summary>
public enum SettingsUserAction
{
    /// <summary>Represents no action is taken.</summary>
    None,

    /// <summary>Represents a delete action.</summary>
    Delete,

    /// <summary>Represents an upload action.</summary>
    Upload,
}
