/*
 * Configures PDF signing through a PKCS#11 provider, or through a simulated reader with a
 * certificate file. It covers reader choice, revocation checks, timestamp server access, the hash
 * algorithm, a signature creator string and the visible signature field. SignatureField is created
 * on construction, so it is not null on a new instance.
 */
namespace Evdanor.Config.Models
{
    public class PdfSigningSettings
    {
        public string SigningCardReaderName { get; set; }
        public Pkcs11Provider Pkcs11Provider { get; set; }
        public CanInputMode CanInputMode { get; set; }
        public int OpenScDebugLevel { get; set; }
        public SigningMode SigningMode { get; set; }
        public bool EnableOcsp { get; set; }
        public bool EnableCrl { get; set; }
        public bool CanUseCache { get; set; } = true;
        public int CertificationLevel { get; set; }
        /// <summary>
        /// A single comma-separated string, not a list, so any consumer has to split it into reader
        /// names.
        /// </summary>
        public string OpenScIgnoredReaders { get; set; } = "Alcorlink, DATEV, Microsoft IFD, Windows Hello";
        public SignatureFieldSettings SignatureField { get; set; } = new SignatureFieldSettings();
        public string TsaUrl { get; set; } = "";
        public string TsaUsername { get; set; } = "";
        public string TsaPassword { get; set; } = "";
        /// <summary>
        /// The algorithm is held by name as text, "SHA-256" by default, and is not checked here.
        /// </summary>
        public string HashAlgorithm { get; set; } = "SHA-256";
        public string SignatureCreator { get; set; } = "evdanor.";
        public int SigningLibrary { get; set; }

        public bool UseSimulatedCardReader { get; set; }

        /// <summary>
        /// The simulated certificate path and password start as empty strings, not null.
        /// </summary>
        public string SimulatedCertificatePath { get; set; } = "";
        public string SimulatedCertificatePassword { get; set; } = "";
        public bool SimulatePinPad { get; set; }

        public PdfSigningSettings() { }
    }

    /// <summary>
    /// Appearance of the visible signature. The defaults give a 200 × 60 box at X 100, Y 100 on
    /// page 1 with a margin of 36. Colours such as "#000000" and the dash pattern "3,3" are stored
    /// as text, not numbers. BackgroundColor, FontFamily and GraphicPath start empty.
    /// </summary>
    public class SignatureFieldSettings
    {
        public SignaturePosition Position { get; set; }
        public bool BorderEnabled { get; set; }
        public float BorderDashPhase { get; set; }
        public int GraphicMode { get; set; }
        public float ImageScale { get; set; }
        public float FontSize { get; set; }
        public int FontStyle { get; set; }
        public float X { get; set; } = 100f;
        public float Y { get; set; } = 100f;
        public float Width { get; set; } = 200f;
        public float Height { get; set; } = 60f;
        public float Margin { get; set; } = 36f;
        public int Page { get; set; } = 1;
        public string Reason { get; set; } = "Smartcard signature via PKCS#11";
        public string Location { get; set; } = "Local";
        public string Contact { get; set; } = "";
        public string BorderColor { get; set; } = "#000000";
        public float BorderWidth { get; set; } = 0.5f;
        public string BorderDashPattern { get; set; } = "3,3";
        public string GraphicPath { get; set; } = "";
        public string FontFamily { get; set; } = "";
        public string FontColor { get; set; } = "#000000";
        public string Layer2Text { get; set; } = "";
        public string BackgroundColor { get; set; } = "";
    }
}
