namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents each line (can be structured markdown or simple text) of a textbox.
/// </summary>
public class TextBoxLine
{
    /// <summary>
    ///     Gets or sets the text of the line.
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    ///     Gets or sets the indent level of the TOC enumeration.
    /// </summary>
    public int TocEnumerationIndentLevel { get; set; } = 1;

    /// <summary>
    ///     Gets or sets the font size of the line.
    /// </summary>
    public int FontSize { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the line is a list item.
    /// </summary>
    public bool IsListItem { get; set; }

    /// <summary>
    ///     Gets or sets the TOC enumeration value of the line.
    /// </summary>
    public string TocEnumerationValue { get; set; }

    /// <summary>
    ///     Returns a string representation of the attributes and properties of the TextBoxLine.<br />
    ///     This is used throughout Register Creator only.
    /// </summary>
    /// <returns>A string representation of the attributes and properties of the TextBoxLine.</returns>
    public override string ToString()
    {
        // TocEnumerationIndentLevel defaults to 1, not 0, so an unset line appears at the first
        // indent level.
        return
            $"TextBoxLine - TocEnumerationValue: '{TocEnumerationValue}', Text: '{Text}', FontSize: {FontSize}, IsListItem: {IsListItem}, TocEnumerationIndentLevel: {TocEnumerationIndentLevel}";
    }
}
