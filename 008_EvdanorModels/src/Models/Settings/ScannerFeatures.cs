/*
 * Capability flags for a scanner, one boolean per feature such as duplex, deskew, blank-page
 * discard or imprinter. A new instance reports every feature as absent until its flag is set.
 */
namespace Evdanor.Models.Models.Settings
{
    public class ScannerFeatures
    {
        public bool HasAutoBrightness { get; set; }
        public bool HasAutoFeed { get; set; }
        public bool HasAutomaticBorderDetection { get; set; }
        public bool HasAutomaticColor { get; set; }
        public bool HasAutomaticDeskew { get; set; }
        public bool HasAutomaticDiscardBlankPages { get; set; }
        public bool HasAutomaticRotation { get; set; }
        public bool HasBarcodeDetection { get; set; }
        public bool HasDoubleFeedDetector { get; set; }
        public bool HasDuplex { get; set; }
        public bool HasGamma { get; set; }
        public bool HasImprinter { get; set; }
        public bool HasNoiseFilter { get; set; }
        public bool HasOrientation { get; set; }
        public bool HasSlowFeeding { get; set; }
        public bool HasColorProfile { get; set; }
    }
}
