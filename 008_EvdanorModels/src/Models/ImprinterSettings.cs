namespace Evdanor.Models.Models
{
    /// <summary>
    /// Where and how the digital imprinter writes its text on a scanned page (010 DigitalImprint):
    /// position in pixels from the top-left corner, font, and the text colour as ARGB parts.
    /// A new instance writes opaque black 12 pt Arial at the corner.
    /// </summary>
    public class ImprinterSettings
    {
        public int DistanceLeft { get; set; }
        public int DistanceTop { get; set; }
        public int FontSize { get; set; } = 12;
        /// <summary>
        /// Name of a GdPictureFontStyle member; any other text gives the regular style.
        /// </summary>
        public string FontStyle { get; set; }
        public string FontName { get; set; } = "Arial";
        public int AlphaColor { get; set; } = 255;
        public int RedColor { get; set; }
        public int GreenColor { get; set; }
        public int BlueColor { get; set; }
    }
}
