/*
 * Groups found barcodes by type, with one BarcodeInfoForType entry for each incoming type/list
 * pair.
 */
using Evdanor.Models.Common.Workflow;

namespace Evdanor.ImageProcessing.Models;

public class DetectedBarcodes
{
    public List<BarcodeInfoForType> BarcodesForType { get; set; } = new List<BarcodeInfoForType>();

    /// <summary>
    /// Replaces any earlier content. Each incoming list is stored by reference, so later changes to
    /// it show up here.
    /// </summary>
    public void Import(List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> barcodes)
    {
        BarcodesForType.Clear();
        foreach (var barcode in barcodes)
        {
            BarcodesForType.Add(new BarcodeInfoForType(barcode.Key, barcode.Value));
        }
    }
}

public class BarcodeInfoForType
{
    public BarcodeType BarcodeType { get; set; }
    public List<BarcodeInfo> Barcodes { get; set; } = new List<BarcodeInfo>();
    
    public BarcodeInfoForType()
    {
        
    }

    public BarcodeInfoForType(BarcodeType barcodeType, List<BarcodeInfo> barcodes)
    {
        BarcodeType = barcodeType;
        Barcodes = barcodes;
    }
}
