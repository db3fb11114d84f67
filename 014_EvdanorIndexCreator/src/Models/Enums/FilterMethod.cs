namespace Evdanor.IndexCreator.Models.Enums;

/// <summary>
/// Defines methods for filtering a list.
/// </summary>
public enum FilterMethod
{
    /// <summary>
    /// Filter list by StartsWith.
    /// </summary>
    StartsWith,

    /// <summary>
    /// Filter list by Contains.
    /// </summary>
    Contains,

    /// <summary>
    /// Filter list by StartsWith and Contains.
    /// </summary>
    StartsWithAndContains
}
