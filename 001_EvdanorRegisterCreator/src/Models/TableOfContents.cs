using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     The table of content of a register page (value for single child contents is on top, while the corresponding tabs are
///     shifted to either side)
/// </summary>
public class TableOfContents
{
    /// <summary>
    /// Represents the position of the page.
    /// </summary>
    public PagePosition Position { get; set; }

    #region constructors
    /// <summary>
    /// Used as the base for the concrete content types; Position keeps its enum default until set.
    /// </summary>
    public TableOfContents()
    {
    }
    #endregion
}
