/*
 * Gives a page a settable barcode type and a read-only code identifier.
 */
using Evdanor.Models.Common.Workflow;

namespace Evdanor.Models.Interfaces.Page
{
    public interface IPageBarcode
    {
        #region Poperties
        BarcodeType BarcodeType { get; set; }
        string CodeIdentifier { get; }
        #endregion
    }
}
