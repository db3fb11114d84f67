using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models.Settings;

/// <summary>
///     Represents the PDF settings for the register to be created (this setting is ignored and only printing is enabled).
/// </summary>
public class PdfSettings
{
    /// <summary>
    ///     Gets or sets whether to include the logo on each register page.
    /// </summary>
    public bool IncludeLogo { get; set; } = true;

    /// <summary>
    ///     Gets or sets the location of the logo to display in the PDF.
    /// </summary>
    public string LogoFile { get; set; } = string.Empty;

    /// <summary>
    ///     Gets or sets the font to be used in the register.
    /// </summary>
    public FontName FontName { get; set; } = FontName.Raleway;
}
