namespace Evdanor.IndexCreator.Models.Enums;

/// <summary>
/// Defines the types of notifications that can be displayed to the user.
/// </summary>
public enum NotificationType
{
    /// <summary>
    /// Informational notification for general messages.
    /// </summary>
    Info,

    /// <summary>
    /// Success notification indicating a successful operation or completion.
    /// </summary>
    Success,

    /// <summary>
    /// Warning notification for cautionary messages or potential issues.
    /// </summary>
    Warning,

    /// <summary>
    /// Error notification for failure messages or critical issues.
    /// </summary>
    Error
}
