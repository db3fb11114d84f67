using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents barcode information extracted from a barcode string.
///     <para />
///     The BarcodeInformation class extracts, holds and makes available the following properties:
///     <list type="number">
///         <item>
///             <term>StructureType</term>
///         </item>
///         <item>
///             <description>
///                 The selected StructureType <see cref="StructureType"/>
///             </description>
///         </item>
///         <item>
///             <term>TaxYear</term>
///         </item>
///         <item>
///             <description>
///                 The selected TaxYear in the format YYYY (i.e. 2024).
///             </description>
///         </item>
///         <item>
///             <term>ConsultantNumber</term>
///         </item>
///         <item>
///             <description>
///                 The consultant number associated with the barcode.
///             </description>
///         </item>
///         <item>
///             <term>ClientNumber</term>
///         </item>
///         <item>
///             <description>
///                 The client number associated with the barcode.
///             </description>
///         </item>
///         <item>
///             <term>FolderId</term>
///         </item>
///         <item>
///             <description>
///                 The folder ID associated with the barcode.
///             </description>
///         </item>
///         <item>
///             <term>ClientId</term>
///         </item>
///         <item>
///             <description>
///                 The client number associated with the barcode.
///             </description>
///         </item>
///         <item>
///             <term>BaseNumber</term>
///         </item>
///         <item>
///             <description>The base number associated with the barcode.</description>
///         </item>
///         <item>
///             <term>CategoryNumber</term>
///         </item>
///         <item>
///             <description>The category number associated with the barcode.</description>
///         </item>
///         <item>
///             <term>SubCategoryNumber</term>
///         </item>
///         <item>
///             <description>The subcategory number associated with the barcode.</description>
///         </item>
///     </list>
/// </summary>
public class BarcodeInformation
{
    /// <summary>
    ///     Represents the structure type of the barcode information.<br />
    ///     <see cref="StructureType" />
    /// </summary>
    public StructureType StructureType { get; set; }

    /// <summary>
    ///     Gets or sets the consultant number associated with the barcode.
    /// </summary>
    public string ConsultantNumber { get; set; }

    /// <summary>
    ///     Gets or sets the client number associated with the barcode information.<br />
    ///     This refers to the unique identifier for the client that is linked to the barcode.
    ///     The client number is used to distinguish between different clients in relation to tax and categorization information.
    /// </summary>
    public string ClientNumber { get; set; }

    /// <summary>
    ///     Represents the folder ID associated with the barcode.
    /// </summary>
    public string FolderId { get; set; }

    /// <summary>
    ///     Gets or sets the base number associated with the barcode.<br />
    ///     The base number is a identifier used within the barcode information extraction process.
    /// </summary>
    public string BaseNumber { get; set; }

    /// <summary>
    ///     Gets or sets the client ID of barcode information.
    /// </summary>
    public string ClientId { get; set; }

    /// <summary>
    ///     Gets or sets the category associated with the barcode information.
    /// </summary>
    public string Category { get; set; }

    /// <summary>
    ///     Represents the category ID associated with the barcode.
    /// </summary>
    public string CategoryId { get; set; }

    /// <summary>
    ///     Gets or sets the subcategory number associated with the barcode.<br />
    ///     This property represents the subcategory number extracted from the barcode information.
    /// </summary>
    public string SubCategory { get; set; }

    /// <summary>
    ///     Represents the subcategory ID associated with the barcode.
    /// </summary>
    public string SubCategoryId { get; set; }

    /// <summary>
    ///     Gets or sets the tax year extracted from the barcode information.
    /// </summary>
    public string TaxYear { get; set; }

    /// <summary>
    ///     Returns a string representation of the attributes and properties of the BarcodeInformation.
    /// </summary>
    /// <returns>A string representation of the attributes and properties of the BarcodeInformation.</returns>
    public override string ToString()
    {
        // ToString lists every property except StructureType's quotes style, each value formatted
        // as it stands; null strings appear as empty text, so the call does not throw on an
        // unfilled instance.
        return
            $"BarcodeInformation - StructureType: '{StructureType}', ConsultantNumber: {ConsultantNumber}, ClientNumber: {ClientNumber}, BaseNumber: {BaseNumber}, FolderId: {FolderId}, ClientId: {ClientId}, Category: {Category}, CategoryId: {CategoryId}, CategoryId: {CategoryId}, SubCategory: {SubCategory}, SubCategoryId: {SubCategoryId}, TaxYear: {TaxYear}";
    }
}
