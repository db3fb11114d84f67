namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents an object containing two labels with trailing values, and a free text box which is centered.
/// </summary>
public class ContentWithTitlesCentral : TableOfContents
{
    /// <summary>
    ///     Gets or sets the text (name) of the first label.
    /// </summary>
    public string Label1 { get; set; }

    /// <summary>
    ///     Gets or sets the text (name) of the first label value.
    /// </summary>
    public string Value1 { get; set; }

    /// <summary>
    ///     Gets or sets the text (name) of the second label.
    /// </summary>
    public string Label2 { get; set; }

    /// <summary>
    ///     Gets or sets the text (name) of the second label value.
    /// </summary>
    public string Value2 { get; set; }

    /// <summary>
    ///     Gets or sets the text value of the free text box.
    /// </summary>
    public string Text { get; set; }
}
