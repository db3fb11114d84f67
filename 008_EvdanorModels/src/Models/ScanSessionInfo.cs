using System;

namespace Evdanor.Models.Models
{
    /// <summary>
    /// Represents a single scan session with details about what was scanned
    /// </summary>
    public class ScanSessionInfo
    {
        /// <summary>
        /// The session number (incremental)
        /// </summary>
        public int SessionNumber { get; set; }

        /// <summary>
        /// Timestamp when the scan session was completed
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.Now;

        /// <summary>
        /// Name of the scanner device used
        /// </summary>
        public string ScannerName { get; set; }

        /// <summary>
        /// Serial number of the scanner device
        /// </summary>
        public string ScannerSerial { get; set; }

        /// <summary>
        /// Resolution in DPI used for this scan
        /// </summary>
        public int Resolution { get; set; }

        /// <summary>
        /// Color mode used for this scan (e.g., "Color", "Grayscale", "B&W")
        /// </summary>
        public string ColorMode { get; set; }

        /// <summary>
        /// Bit depth used for this scan
        /// </summary>
        public int BitDepth { get; set; }

        /// <summary>
        /// Paper size used for this scan (e.g., "A4", "Letter", "Legal")
        /// </summary>
        public string PaperSize { get; set; }

        /// <summary>
        /// Reason for this scan session (Initial or Rescan)
        /// </summary>
        public ScanSessionReason Reason { get; set; }

        /// <summary>
        /// First page number scanned in this session
        /// </summary>
        public int FirstPage { get; set; }

        /// <summary>
        /// Last page number scanned in this session
        /// </summary>
        public int LastPage { get; set; }

        /// <summary>
        /// Total number of pages scanned in this session
        /// </summary>
        public int PageCount { get; set; }

        /// <summary>
        /// If this was a rescan, the original page number that was replaced
        /// </summary>
        public int? RescanPageNumber { get; set; }

        /// <summary>
        /// Source type used for scanning (ADF, Flatbed)
        /// </summary>
        public string SourceType { get; set; }

        /// <summary>
        /// Finish mode used (Simplex, Duplex)
        /// </summary>
        public string FinishMode { get; set; }

        /// <summary>
        /// Duration of the scan session in milliseconds
        /// </summary>
        public long? DurationMs { get; set; }

        /// <summary>
        /// Get a human-readable description of the pages scanned
        /// </summary>
        public string PagesRange =>
            RescanPageNumber.HasValue
                ? $"{RescanPageNumber.Value}"
                : (FirstPage == LastPage ? $"{FirstPage}" : $"{FirstPage}-{LastPage}");
    }
}
