/*
 * Collects what was recognised on one scanned page: barcode count and values, register or
 * separation marks, and client and target identifiers. It can also hold the decoded payload of one
 * of three QR formats. The fields are set independently and nothing here enforces consistency
 * between them.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Common.Workflow;

public class StampInfo
{
    public int PageNo { get; set; }
    public int BarCodes { get; set; }
    public bool HasBarcode { get; set; }
    
    /// <summary>
    /// A public field, not a property, created empty so callers can add values without a null
    /// check.
    /// </summary>
    public List<string> BarcodeValues = new List<string>();

    private bool _isRegister;

    public bool IsRegister
    {
        get => _isRegister;
        set => _isRegister = value;
    }

    public bool IsSeparationPage { get; set; }
    public BarcodeImageRecognitionTypes BarcodeType { get; set; }

    public string DocumentName { get; set; }
    
    public string ConsultantNumber { get; set; }
    /// <summary>
    /// Unsigned 64-bit, unlike the string consultant and base numbers beside it.
    /// </summary>
    public ulong ClientNumber { get; set; }
    public string BaseNumber { get; set; }

    /// <summary>
    /// Id of a register or an archive
    /// </summary>
    public string TargetId { get; set; }
    public string RegisterType { get; set; }
    public string SubRegisterType { get; set; }
    public int TaxYear { get; set; }
    public string FolderId { get; set; }

    /// <summary>
    /// Each QR payload slot stays null unless that QR format was decoded for the page.
    /// </summary>
    public DatevDmsQrJson DatevDmsQrJson { get; set; }
    public IxvariaDatevQr IxvariaDatevQr { get; set; }
    public RenleliaQrInfo RenleliaQrInfo { get; set; }
    public string PageType { get; set; }

    /// <summary>
    /// Prints only the register and separation state.
    /// </summary>
    public override string ToString()
    {
        return $"StampInfo - IsRegister: {IsRegister}, RegisterType: '{RegisterType}', IsSeparationPage: {IsSeparationPage}";
    }
}
