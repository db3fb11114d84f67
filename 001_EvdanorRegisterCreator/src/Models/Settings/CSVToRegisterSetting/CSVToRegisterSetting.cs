namespace Evdanor.RegisterCreator.Models.Settings.CSVToRegisterSetting;

/// <summary>
///     Represents the settings for CSV to register conversion.<br /><br />
///     The CSV to register setting includes properties for the width and height of the PDF page, the position and size
///     of a tab index and a tab text parameters (these are printed on the first page of a register).<br />
///     Additionally, it provides properties for configuring the TAB text size, TAB width, and text indicators for one,
///     two and three letter register indexes.
/// </summary>
public class CSVToRegisterSetting
{
    /// <summary>
    ///     Gets or sets the height of the PDF.
    /// </summary>
    public int PdfHeight { get; set; }

    /// <summary>
    ///     Gets or sets the width of the PDF.
    /// </summary>
    public int PdfWidth { get; set; }

    /// <summary>
    ///     Gets or sets the TabIndexTop.
    /// </summary>
    public int TabIndexTop { get; set; }

    /// <summary>
    ///     Gets or sets the value of TabIndexLeft.
    /// </summary>
    public int TabIndexLeft { get; set; }

    /// <summary>
    ///     Gets or sets the TabTextSize (fits height).
    /// </summary>
    public int TabTextSize { get; set; }

    /// <summary>
    ///     Gets or sets the TAB text indicator for one letter register indexes.
    /// </summary>
    public int Tab12YStart { get; set; }

    /// <summary>
    ///     Gets or sets the Y-coordinate value of the starting position in the register layout for indentation starting from
    ///     the left (2-letter index).
    /// </summary>
    public int Tab24YStart { get; set; }

    /// <summary>
    ///     Gets or sets the TAB text indicator for three letter register indexes.
    /// </summary>
    public int Tab36YStart { get; set; }

    /// <summary>
    ///     Gets or sets the offset value for calculations on 12Index.
    /// </summary>
    public int Tab12Offset { get; set; }

    /// <summary>
    ///     Gets or sets the TAB offset value (to fit index heights).
    /// </summary>
    public int Tab24Offset { get; set; }

    /// <summary>
    ///     Gets or sets the TAB offset value (to fit index heights).
    /// </summary>
    public int Tab36Offset { get; set; }

    /// <summary>
    ///     Gets or sets the rotation angle for the tab.
    /// </summary>
    public int TabRotation { get; set; }

    /// <summary>
    ///     Gets or sets the size of the text in the index, so that it fits both width and height indexes (tabs).
    /// </summary>
    public int IndexTextSize { get; set; }

    /// <summary>
    ///     Gets or sets the top (height) position of the index as integer.
    /// </summary>
    public int IndexTop { get; set; }

    /// <summary>
    ///     Gets or sets the left (width) position of the index as integer.
    /// </summary>
    public int IndexLeft { get; set; }

    /// <summary>
    ///     Gets or sets the size of the text in the index, so that it fits both width and height indexes (tabs) for one-liners
    ///     only.
    /// </summary>
    public int Index12TextSize { get; set; }

    /// <summary>
    ///     Gets or sets the top (height) position of the indexes of one-liners only to print as integer.
    /// </summary>
    public int Index12Top { get; set; }

    /// <summary>
    ///     Gets or sets the left (width) position of the indexes of one-liners only to print as integer.
    /// </summary>
    public int Index12Left { get; set; }

    /// <summary>
    ///     Gets or sets the size of the text in the index, so that it fits both width and height indexes (tabs) for two-liners
    ///     only.
    /// </summary>
    public int Index24TextSize { get; set; }

    /// <summary>
    ///     Gets or sets the top (height) position of the indexes of two-liners only to print as integer.
    /// </summary>
    public int Index24Top { get; set; }

    /// <summary>
    ///     Gets or sets the left (width) position of the indexes of two-liners only to print as integer.
    /// </summary>
    public int Index24Left { get; set; }

    /// <summary>
    ///     Gets or sets the size of the text in the index, so that it fits both width and height indexes (tabs) for three-liners
    ///     only.
    /// </summary>
    public int Index36TextSize { get; set; }

    /// <summary>
    ///     Gets or sets the top (height) position of the indexes of three-liners only to print as integer.
    /// </summary>
    public int Index36Top { get; set; }

    /// <summary>
    ///     Gets or sets the left (width) position of the indexes of three-liners only to print as integer.
    /// </summary>
    public int Index36Left { get; set; }

    /// <summary>
    ///     Gets or sets the value of the starting X position.
    /// </summary>
    public int TabXStart { get; set; }

    /// <summary>
    ///     Represents the settings for CSV to register conversion (default constructor).
    /// </summary>
    public CSVToRegisterSetting()
    {
        // Only these five values get defaults; every other layout value stays 0 unless
        // configuration supplies it.
        PdfHeight = 297;
        // The page is 297 high by 225 wide in whatever unit the renderer uses; subclasses inherit
        // these same defaults.
        PdfWidth = 225;
        TabIndexTop = 0;
        TabIndexLeft = 0;
        TabTextSize = 14;
    }
}
