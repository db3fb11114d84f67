/*
 * Describes the configured scanner, an exception type for an unrecognized configuration version,
 * and the scanner's capability flags. Scanner keeps the obsolete ScannerName, ScannerCounter,
 * ScannerSerial and ScannerFeatures next to their replacements Name, Counter, Serial and Features.
 * The two sets are separate auto-properties, so nothing here copies values between them.
 */
using Evdanor.Models.Enums;

namespace Evdanor.Config.Models
{
    public class Scanner
    {
        [Obsolete]
        public string? ScannerName { get; set; }

        [Obsolete]
        public int ScannerCounter { get; set; }

        [Obsolete]
        public string? ScannerSerial { get; set; }

        [Obsolete]
        public ScannerFeature? ScannerFeatures { get; set; }

        public string? Name { get; set; }

        public int Counter { get; set; }

        public string? Serial { get; set; }

        public string? FirmwareVersion { get; set; }

        public bool RunDetectionOnStartup { get; set; }

        public Xfermech Xfermech { get; set; }

        public ScannerFeature Features { get; set; }

        public WiaServiceHandling WiaServiceHandling { get; set; }

        /// <summary>
        /// Defaults are TWSX_MEMORY transfer, detection on startup switched on, and an all-false
        /// feature set; FirmwareVersion and WiaServiceHandling keep their type defaults.
        /// </summary>
        public Scanner()
        {
            Xfermech = Xfermech.TWSX_MEMORY;
            RunDetectionOnStartup = true;
            Features = new ScannerFeature();
        }
    }

    public class EvdanorConfigUnknownVersionException : Exception
    {
        /// <summary>
        /// Passes the message to Exception unchanged; no inner exception is kept.
        /// </summary>
        public EvdanorConfigUnknownVersionException(string message) : base(message)
        {
        }
    }


    /// <summary>
    /// Every flag starts false on a new instance.
    /// </summary>
    public class ScannerFeature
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

        public bool HasActiveThreshold { get; set; }
    }
}
