namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents an object containing two labels with trailing values, and a free text box.
/// </summary>
public class ContentWithTitles : TableOfContents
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

    /// <summary>
    ///     Returns a string representation of the attributes and properties of the ContentWithTitles.<br />
    ///     This is used throughout Register Creator for debugging only.
    /// </summary>
    /// <returns>A string representation of the attributes and properties of the ContentWithTitles.</returns>
    public override string ToString()
    {
        // Label and value pairs are shown in order with the free text last; Position is not
        // included.
        return
            $"ContentWithTitles - Label1: '{Label1}', Value1: '{Value1}', Label2: '{Label2}', Value2: '{Value2}', Text: '{Text}'";
    }
}
