/*
 * Holds one scan workflow definition: identity and ordering, profile numbers, one enum-typed
 * option per scanning and processing feature, the scan source and nested extended settings.
 * WorkflowTypes gathers those enums; most follow an Inactive = 0, Active = 1 pattern and add alias
 * names that share a value, so several spellings parse to the same setting. XmlSerializer writes
 * the public properties except the four marked XmlIgnore, whose values are lost on a save and
 * reload.
 */
using System.Xml.Serialization;
using Evdanor.Models.Helpers;

namespace Evdanor.Models.Models.Workflow
{
    public class Workflow
    {
        public string WorkflowName { get; set; }
        public int WorkflowId { get; set; }
        public uint OrderId { get; set; }
        public int InputProfile { get; set; }
        public int ProcessingProfile { get; set; }
        public int OutputProfile { get; set; }
        /// <summary>
        /// OrderIdReSort, IsCustomWorkflow, SearchTopBlankPages and OsirisSearchAllPages are not
        /// written to XML; after deserialization they hold 0 and false whatever they held before
        /// saving.
        /// </summary>
        [XmlIgnore]
        public float OrderIdReSort { get; set; }
        [XmlIgnore]
        public bool IsCustomWorkflow { get; set; }
        [XmlIgnore]
        public bool SearchTopBlankPages { get; set; }
        [XmlIgnore]
        public bool OsirisSearchAllPages { get; set; }
        public bool IsVisible { get; set; }
        public string Archive { get; set; }
        /// <summary>
        /// Every enum property starts at its zero value on a new Workflow: for most that is
        /// Inactive, for ColorMode BlackWhite, for Target None, while ScanResolution starts at 0,
        /// which matches no named member.
        /// </summary>
        public WorkflowTypes.AutoContinue AutoContinue { get; set; }
        public WorkflowTypes.BackgroundBleeding BackgroundBleeding { get; set; }
        public WorkflowTypes.BarcodeRecognition BarcodeRecognition { get; set; }
        public WorkflowTypes.BitDepths BitDepth { get; set; }
        /// <summary>
        /// Brightness, Contrast, Gamma and TwainThreshold are plain numbers with no range enforced
        /// in this class; a new Workflow holds 0 for each.
        /// </summary>
        public int Brightness { get; set; }
        public WorkflowTypes.ColorDetection ColorDetection { get; set; }
        public WorkflowTypes.ColorMode ColorMode { get; set; }
        public int Contrast  { get; set; }
        public WorkflowTypes.CropBorders CropBorders { get; set; }
        public WorkflowTypes.DatevEntheften DatevEntheften { get; set; }
        public WorkflowTypes.Deskewing Deskewing { get; set; }
        public WorkflowTypes.DigitalImprint DigitalImprint { get; set; }
        public WorkflowTypes.DocumentLength DocumentLength { get; set; }
        public WorkflowTypes.EmptyPageRemover EmptyPageRemover { get; set; }
        public WorkflowTypes.EmptyPageRemoverTwain EmptyPageRemoverTwain { get; set; }
        public WorkflowTypes.FinancialStatement FinancialStatement { get; set; }
        public string FilenamePatternName { get; set; }
        public WorkflowTypes.FinishMode FinishMode { get; set; }
        public double Gamma { get; set; }
        public WorkflowTypes.Imprinter Imprinter { get; set; }
        public WorkflowTypes.NoiseRemover NoiseRemover { get; set; }
        public WorkflowTypes.OutputType OutputType { get; set; }
        public WorkflowTypes.PDFPassword PdfPassword { get; set; }
        public WorkflowTypes.PdfSigning PdfSigning { get; set; }
        public WorkflowTypes.PageSeparation PageSeparation { get; set; }
        public WorkflowTypes.PageSeparationKasse PageSeparationKasse { get; set; }
        public WorkflowTypes.PaperType PaperType { get; set; }
        public WorkflowTypes.PunchHoleCorrection PunchHoleCorrection { get; set; }
        public WorkflowTypes.ScanResolution ScanResolution { get; set; }
        public WorkflowTypes.EvdanorRA EvdanorRA { get; set; }
        public WorkflowTypes.SearchablePdf SearchablePdf { get; set; }
        public WorkflowTypes.SlowFeeding SlowFeeding { get; set; }
        public WorkflowTypes.SpeedMode SpeedMode { get; set; }
        public WorkflowTypes.TakePaperAway TakePaperAway { get; set; }
        public WorkflowTypes.Target Target { get; set; }
        public WorkflowTypes.TextAlignment TextAlignment { get; set; }
        public WorkflowTypes.TextEnhancement2 TextEnhancement2 { get; set; }
        public int TwainThreshold { get; set; }
        public WorkflowTypes.UltraSonic UltraSonic { get; set; }
        public WorkflowTypes.UoSinglePagesZip UoSinglePagesZip { get; set; }
        public bool KommunaRISExport { get; set; }
        /// <summary>
        /// No initializer, so ScanSource is null until assigned; serializing a subclass through
        /// this base-typed property relies on the XmlInclude list on ScanSource.
        /// </summary>
        public ScanSource ScanSource { get; set; }
        public WorkflowExtendedSettings Settings { get; set; } = new WorkflowExtendedSettings();

        public override string ToString()
        {
            // IsCustomWorkflow appears here although it is not persisted, so a reloaded workflow
            // always prints False for it.
            return $"Workflow - Id: '{WorkflowId}', OrderId: '{OrderId}', Name: '{WorkflowName}' IsCustom: '{IsCustomWorkflow}', IsVisible: '{IsVisible}'";
        }
    }

    public class WorkflowExtendedSettings
    {
        public WorkflowKiSettings KiSettings { get; set; }
        public WorkflowTwainSettings TwainSettings { get; set; }
        public WorkflowProcessingSettings ProcessingSettings { get; set; }

        /// <summary>
        /// Only KiSettings is created here; TwainSettings and ProcessingSettings stay null until
        /// assigned, so code reading them needs a null check.
        /// </summary>
        public WorkflowExtendedSettings()
        {
            KiSettings = new WorkflowKiSettings();
        }
    }

    public class WorkflowTwainSettings
    {
        public bool AutoDeskew { get; set; }
        public bool AutoRotate { get; set; }

        public override string ToString()
        {
            return $"WorkflowTwainSettings - AutoDeskew: {AutoDeskew}, AutoRotate: {AutoRotate}";
        }
    }
    
    public class WorkflowProcessingSettings
    {
        public bool AlignText { get; set; }
        public bool Deskew { get; set; }
        
        public override string ToString()
        {
            return $"WorkflowProcessingSettings - AlignText: {AlignText}, Deskew: {Deskew}";
        }
    }

    public class WorkflowKiSettings
    {
        public bool EnableTrainDataCollection { get; set; }
    }

    /// <summary>
    /// Holds only nested enums, referenced as WorkflowTypes.X. Members sharing a value are one
    /// value at runtime: Enum.Parse accepts any of the names, but ToString of a shared value may
    /// return any one of them, so code should compare values rather than names.
    /// </summary>
    public class WorkflowTypes
    {
        /// <summary>
        /// Example: Enum.Parse of "Off" yields 0, which compares equal to both Inactive and
        /// Disabled.
        /// </summary>
        public enum AutoContinue
        {
            Inactive = 0,
            Active = 1,
            Disabled = Inactive,
            Off = Inactive,
        }

        public enum BackgroundBleeding
        {
            Inactive = 0,
            Active = 1,
            Disabled = Inactive,
            Off = Inactive,
            Enabled = Active,
            On = Active,
        }

        public enum BarcodeRecognition
        {
            Inactive = 0,
            Active = 1,
            Enabled = Active,
            Full = Active,
        }

        /// <summary>
        /// The members are ordinal codes 0 to 2, not bit counts: (int)BitDepth24 is 2, so a numeric
        /// bit depth has to be mapped, not cast.
        /// </summary>
        public enum BitDepths
        {
            BitDepth4 = 0,
            BitDepth8 = 1,
            BitDepth24 = 2,
            Bit_4 = BitDepth4,
            Bit_8 = BitDepth8,
            Bit_24 = BitDepth24,
            bpp4 = BitDepth4,
            bpp8 = BitDepth8,
            bpp24 = BitDepth24,
        }

        public enum ColorDetection
        {
            Inactive = 0,
            Active = 1,
            Auto = Active,
            Disabled = Inactive,
            Enabled = Active,
            On = Active,
        }

        /// <summary>
        /// Values are not contiguous: BlackWhite 0, Gray 1, ColorNoColor 2, Color 3 and Unknown -1.
        /// Automatic and ColorFull share 3 with Color, so a stored 3 cannot tell them apart. Only
        /// the three base names carry a Description; an alias field such as Grayscale has none, so
        /// a description lookup that goes through an alias name finds nothing.
        /// </summary>
        public enum ColorMode
        {
            [System.ComponentModel.Description("SW")] BlackWhite = 0,
            [System.ComponentModel.Description("GRAU")] Gray = 1,
            [System.ComponentModel.Description("FARBE")] Color = 3,
            BlackAndWhite = BlackWhite,
            GrayScale = Gray,
            Unknown = -1,
            Grayscale = Gray,
            ColorNoColor = 2,
            ColorFull = Color,
            Automatic = Color,
        }

        public enum CropBorders
        {
            Inactive = 0,
            Active = 1,
            Disabled = Inactive,
            Off = Inactive,
        }

        public enum DatevEntheften
        {
            Inactive = 0,
            Active = 1,
            SingelPages = Active,
        }

        public enum Deskewing
        {
            Inactive = 0,
            Active = 1,
            Enabled = Active,
            On = Active,
        }

        public enum DigitalImprint
        {
            Inactive = 0,
            Active = 1,
        }

        /// <summary>
        /// Medium and Long store 1000 and 5588 and the aliases reuse them, so Length5588, A4 and
        /// Long are one value and Length1000, Custom1 and Medium another.
        /// </summary>
        public enum DocumentLength
        {
            Short = 0,
            Medium = 1000,
            Long = 5588,
            Length1000 = Medium,
            Length5588 = Long,
            A4 = Long,
            Custom1 = Medium,
        }

        public enum EmptyPageRemover
        {
            Inactive = 0,
            Active = 1,
            Off = Inactive,
            Enabled = Active,
            On = Active,
        }

        public enum EmptyPageRemoverTwain
        {
            Inactive = 0,
            Active = 1,
            Disabled = Inactive,
            None = Inactive,
        }

        public enum FinancialStatement
        {
            Inactive = 0,
            Active = 1,
            Disabled = Inactive,
            Off = Inactive,
        }

        /// <summary>
        /// Only SingleSide and DoubleSide carry a Description; Disabled (2) and DeleteCache (3)
        /// have none.
        /// </summary>
        public enum FinishMode
        {
            [System.ComponentModel.Description("SIMPLEX")]
            SingleSide = 0,
            [System.ComponentModel.Description("DUPLEX")]
            DoubleSide = 1,
            Disabled = 2,
            DeleteCache = 3,
        }

        public enum Imprinter
        {
            Inactive = 0,
            Active = 1,
            Disabled = Inactive,
        }

        /// <summary>
        /// Uses Auto rather than Active for 1, with Enabled and On as aliases; there is no Active
        /// member, so code written for the Inactive/Active pattern will not compile against this
        /// enum.
        /// </summary>
        public enum NoiseRemover
        {
            Inactive = 0,
            Auto = 1,
            Enabled = Auto,
            On = Auto,
        }

        /// <summary>
        /// SplitPdf and JoinedPdf both equal Pdf (0), so a stored setting cannot record which of
        /// the three was chosen; only Pdf and Tiff differ.
        /// </summary>
        public enum OutputType
        {
            [System.ComponentModel.Description("PDF")]
            Pdf = 0,
            [System.ComponentModel.Description("TIFF")]
            Tiff = 1,
            SplitPdf = Pdf,
            JoinedPdf = Pdf,
        }

        public enum PDFPassword
        {
            Inactive = 0,
            Active = 1,
        }

        /// <summary>
        /// Active, also named ByCount, is 1 and is the only member with a Description; Barcode,
        /// Osiris, Manual, AlternativeFileSeparation and Ki take 2 to 6. A new mode needs an unused
        /// value, since reusing one makes it an alias.
        /// </summary>
        public enum PageSeparation
        {
            Inactive = 0,
            [System.ComponentModel.Description("je Blatt")] Active = 1,
            Barcode = 2,
            Osiris = 3,
            Manual = 4,
            Disabled = Inactive,
            ByCount = Active,
            AlternativeFileSeparation = 5,
            Ki = 6,
        }

        /// <summary>
        /// Unlike the plain on/off enums it has a third state, Optimized (2).
        /// </summary>
        public enum PageSeparationKasse
        {
            Inactive = 0,
            Active = 1,
            Optimized = 2,
        }

        /// <summary>
        /// Normal is declared second but holds 0, so it is the default on a new Workflow; Thin is 1
        /// and Thick 2.
        /// </summary>
        public enum PaperType
        {
            Thin = 1,
            Normal = 0,
            Thick = 2
        }

        public enum PdfSigning
        {
            Inactive = 0,
            Active = 1,
        }

        public enum PunchHoleCorrection
        {
            Inactive = 0,
            Active = 1,
            Enabled = Active,
            Normal = Active,
        }

        /// <summary>
        /// Each value equals its resolution, so (int)Dpi300 is 300 and a dpi number can be cast in
        /// directly; a value such as 400 casts without error but matches no member.
        /// </summary>
        public enum ScanResolution
        {
            [System.ComponentModel.Description("200 dpi")] Dpi200 = 200,
            [System.ComponentModel.Description("250 dpi")] Dpi250 = 250,
            [System.ComponentModel.Description("300 dpi")] Dpi300 = 300,
            [System.ComponentModel.Description("600 dpi")] Dpi600 = 600,
            Resolution300 = Dpi300,
            Resolution600 = Dpi600,
        }

        public enum EvdanorRA
        {
            Inactive = 0,
            Active = 1,
        }

        public enum SearchablePdf
        {
            Inactive = 0,
            Active = 1,
            Disabled = Inactive,
            Off = Inactive,
            On = Active,
            Sandwich = Active,
        }

        public enum SlowFeeding
        {
            Inactive = 0,
            Active = 1,
        }

        public enum SpeedMode
        {
            Inactive = 0,
            Active = 1,
            Enabled = Active,
            Normal = Active,
        }

        public enum TakePaperAway
        {
            Inactive = 0,
            Active = 1,
        }

        /// <summary>
        /// Values 0 to 12 each have a display Description; the four aliases at the end reuse
        /// DatevUo, DatevDms, Folder and MyTaxes and carry none. The nested Target.Type enum
        /// numbers DatevUO as 0 rather than 1, so the two cannot be converted by cast.
        /// </summary>
        public enum Target
        {
            [System.ComponentModel.Description("None")] None = 0,
            [System.ComponentModel.Description("DATEV Unternehmen Online")] DatevUo = 1,
            [System.ComponentModel.Description("DATEV Dokumentenkorb (FTP/SMB)")] DatevDms = 2,
            [System.ComponentModel.Description("DATEV Personalakte")] PersonalAkte = 3,
            [System.ComponentModel.Description("E-Mail")] Email = 4,
            [System.ComponentModel.Description("Ordner (lokal)")] Folder = 5,
            [System.ComponentModel.Description("Wiking")] Wiking = 6,
            [System.ComponentModel.Description("DATEV Meine Steuern")] MyTaxes = 7,
            [System.ComponentModel.Description("Jahresabschluss")] FinancialStatement = 8,
            [System.ComponentModel.Description("DATEVconnect DMS")] DatevDmsApi = 9,
            [System.ComponentModel.Description("Agenda Unternehmensportal")] Agenda = 10,
            [System.ComponentModel.Description("belegebox.")] Belegebox = 11,
            [System.ComponentModel.Description("Microsoft One Drive")] OneDrive = 12,
            Uo = DatevUo,
            Dms = DatevDms,
            FileSystem = Folder,
            DatevMyTaxes = MyTaxes,
        }

        public enum TextAlignment
        {
            Inactive = 0,
            Active = 1,
            Disabled = Inactive,
            Enabled = Active,
            Automatic = Active,
        }

        /// <summary>
        /// FrontOnly (2) and ActiveLimit (3) are extra states beyond on and off; Enabled and On are
        /// aliases of Active.
        /// </summary>
        public enum TextEnhancement2
        {
            Inactive = 0,
            Active = 1,
            FrontOnly = 2,
            ActiveLimit = 3,
            Disabled = Inactive,
            Enabled = Active,
            On = Active,
        }

        public enum UltraSonic
        {
            Inactive = 0,
            Active = 1,
            Enabled = Active,
            WithDocumentLength = Active,
        }

        public enum UoSinglePagesZip
        {
            Inactive = 0,
            Active = 1,
            Disabled = Inactive,
            Single = Active,
        }
    }
}
