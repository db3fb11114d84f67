using System.Collections.Generic;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents the content of a textbox, inherited from <see cref="TableOfContents" />.
/// </summary>
public class TextBoxContent : TableOfContents
{
    /// <summary>
    ///     Gets or sets the lines of text in a textbox. (<see cref="TextBoxLine"/>).
    /// </summary>
    public List<TextBoxLine> Lines { get; set; }

    /// <summary>
    ///     Initializes a new instance of the TextBoxContent class.
    /// </summary>
    public TextBoxContent()
    {
        // Lines starts empty so callers can append without a null check.
        Lines = [];
    }
}
