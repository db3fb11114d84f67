using System.Collections.Generic;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents a single register page.
/// </summary>
public class RegisterPage
{
    /// <summary>
    /// Gets or sets the title of the register page.
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the barcode value of the register page.
    /// </summary>
    public string BarcodeValue { get; set; }

    /// <summary>
    /// Gets or sets the client information associated with the register page.
    /// </summary>
    public ClientInfo ClientInfo { get; set; }

    /// <summary>
    /// Gets or sets the table of contents associated with the register page.
    /// </summary>
    public TableOfContents TableOfContents { get; set; }

    /// <summary>
    /// Gets or sets the list of extra table of contents associated with the register page.
    /// </summary>
    public List<TableOfContents> ExtraTablesOfContents { get; set; } = [];

    /// <summary>
    /// Gets or sets the hint text associated with the register page.
    /// </summary>
    public string HintText { get; set; }

    /// <summary>
    /// Gets or sets the tab text of the register page.
    /// </summary>
    public string TabText { get; set; }

    /// <summary>
    /// Gets or sets the index of the register page.
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Gets or sets the tab number of the register page.
    /// </summary>
    public int TabNumber { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the register page is a child page.
    /// </summary>
    public bool IsChild { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="RegisterPage"/> class.
    /// </summary>
    public RegisterPage()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RegisterPage"/> class.
    /// </summary>
    /// <param name="title">The title of the register page.</param>
    /// <param name="barcodeValue">The barcode value of the register page.</param>
    /// <param name="clientInfo">The client information associated with the register page.</param>
    /// <param name="tableOfContents">The table of contents associated with the register page.</param>
    /// <param name="hintText">The hint text associated with the register page.</param>
    /// <param name="tabText">The tab text of the register page (optional).</param>
    public RegisterPage(string title, string barcodeValue, ClientInfo clientInfo, TableOfContents tableOfContents, string hintText, string tabText = null)
    {
        // Index, TabNumber and IsChild are not set here and keep their defaults of 0, 0 and false.
        Title = title;
        BarcodeValue = barcodeValue;
        ClientInfo = clientInfo;
        TableOfContents = tableOfContents;
        HintText = hintText;
        // tabText defaults to null when omitted, so renderers must treat a null TabText as no tab
        // text.
        TabText = tabText;
    }

    /// <summary>
    ///     Returns a string representation of the attributes and properties of the RegisterPage.<br />
    ///     This is used throughout Register Creator for debugging only.
    /// </summary>
    /// <returns>A string representation of the attributes and properties of the RegisterPage.</returns>
    public override string ToString()
    {
        // Only Title and BarcodeValue are included; client data and contents are left out of the
        // text.
        return $"RegisterPage - Title: '{Title}', BarcodeValue: '{BarcodeValue}'";
    }
}
