using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models.Settings;

/// <summary>
///     Represents the settings for creating a register used in structures.
/// </summary>
public class RegisterSettings
{
    /// <summary>
    ///     Gets or sets a value indicating whether client information should be displayed on every page of a register.
    /// </summary>
    public bool ClientInfosOnEveryPage { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the client names on the register pages should be hidden.
    /// </summary>
    public bool HideClientNames { get; set; }

    /// <summary>
    ///     Gets or sets the enumeration style used for showing the parent items in the content list.
    /// </summary>
    public TocEnumerationStyle TocParentEnumerationStyle { get; set; }

    /// <summary>
    ///     Gets or sets the suffix of the TOC parent enumeration.
    /// </summary>
    public TocEnumerationSuffix TocParentEnumerationSuffix { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether to show the enumeration on pages.
    /// </summary>
    public bool ShowEnumerationOnPages { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the TOC numbering is continuous or restarts on every client.
    /// </summary>
    public bool TocContinuousNumbering { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether a TOC overview should be created.
    /// </summary>
    public bool CreateTocOverview { get; set; } = true;

    /// <summary>
    ///     Gets or sets the enumeration style for the child entry in the content list.
    /// </summary>
    public TocEnumerationStyle TocChildEnumerationStyle { get; set; } = TocEnumerationStyle.Alphabetic;

    /// <summary>
    ///     Gets or sets the TOC child enumeration suffix.
    /// </summary>
    public TocEnumerationSuffix TocChildEnumerationSuffix { get; set; } = TocEnumerationSuffix.Parenthesis;
}
