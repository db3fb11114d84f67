namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents a list of textboxes with content inherited from <see cref="TableOfContents" />.
/// </summary>
public class ContentListTextBox : TableOfContents
{
    /// <summary>
    ///     Gets or sets the display text of the content textbox.
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the textbox is a markdown class.
    /// </summary>
    public bool IsMarkDown { get; set; }

    /// <summary>
    ///     Initializes a new instance of the <see cref="ContentListTextBox" /> class.
    /// </summary>
    public ContentListTextBox()
    {
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="ContentListTextBox" /> class.
    /// </summary>
    /// <param name="text">The content text.</param>
    /// <param name="isMarkDown">Indicates whether the content is formatted in Markdown.</param>
    public ContentListTextBox(string text, bool isMarkDown)
    {
        // Text may be null; ToString then shows it as empty quotes.
        Text = text;
        IsMarkDown = isMarkDown;
    }

    /// <summary>
    ///     Returns a string representation of the attributes and properties of the ContentListTextBox.<br />
    ///     This is used throughout Register Creator for debugging only.
    /// </summary>
    /// <returns>A string representation of the attributes and properties of the ContentListTextBox.</returns>
    public override string ToString()
    {
        // Only Text and IsMarkDown are shown; the inherited Position is not included.
        return $"ContentListTextBox - Text: '{Text}', IsMarkDown: {IsMarkDown}";
    }
}
