/*
 * Describes a register barcode by its type and a settable list of read values.
 */
using System.Collections.Generic;
using Evdanor.Models.Common.Workflow;

namespace Evdanor.Models.Interfaces.Register
{
    public interface IBarcode
    {
        #region Properties
        BarcodeType BarcodeType { get; set; }
        List<string> BarcodeValues { get; set; }
        #endregion
    }
}
