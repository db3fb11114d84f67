using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Evdanor.Config.Models
{
    /// <summary>
    /// Who may edit the settings: only administrators, or every user (Jeder).
    /// </summary>
    public enum EditMode
    {
        Administrator,
        Jeder
    }

    /// <summary>
    /// How often synchronization runs; Never turns it off.
    /// </summary>
    public enum SynchronizationFrequency
    {
        Never,
        Daily,
        Weekly,
        Monthly
    }

    /// <summary>
    /// Whether LDAP synchronization runs at application start: only when required, never, or every
    /// time.
    /// </summary>
    public enum LdapSyncAtStart
    {
        WhenRequired,
        Never,
        Always
    }
    
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum Pkcs11Provider
    {
        /// <summary>
        /// Auto leaves the choice between the two PKCS#11 providers to the signing code.
        /// </summary>
        Auto,
        SCinterface,
        OpenSC
    }

    /// <summary>
    /// Order in which users are listed: by index, alphabetically or in a custom order.
    /// </summary>
    public enum UserOrder
    {
        Index,
        Alphabet,
        Custom,
        Default = Index,
    }

    /// <summary>
    /// Immediate shows the visual check right away; Optional shows it only on demand.
    /// </summary>
    public enum VisualCheckDisplayMode
    {
        Immediate,
        Optional
    }

    /// <summary>
    /// Switch für die Verwendung der Kapazitäten der KI-Hardware.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum KiSeparation
    {
        /// <summary>
        /// Members run from the highest to the lowest use of AI hardware; Off disables AI
        /// separation.
        /// </summary>
        High,
        Medium,
        Low,
        Off
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum DatevApiType
    {
        /// <summary>
        /// The Description attributes supply the display names, so renaming a member leaves the
        /// shown text unchanged.
        /// </summary>
        [Description("DATEV Uo")]
        DatevUo,
        [Description("DATEV Meine Steuern")]
        DatevMyTax,
        [Description("DATEV DMS")]
        DatevDms,
        [Description("DATEV Personalakte")]
        DatevPersonnel
    }

    public enum Day
    {
        /// <summary>
        /// Weekdays start at Monday with value 0, so casting System.DayOfWeek (Sunday = 0) to this
        /// type gives the wrong day.
        /// </summary>
        Mo,
        Tu,
        We,
        Th,
        Fr,
        Sa,
        Su
    }

    public enum InternalApiAssembly
    {
        V1,
        V2
    }

    /// <summary>
    /// Interface für den Scanner
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum Xfermech
    {
        /// <summary>
        /// TWAIN transfer mechanisms; the member names match the TWSX constants of the TWAIN
        /// standard.
        /// </summary>
        TWSX_NATIVE,
        TWSX_FILE,
        TWSX_MEMORY,
        TWSX_FILE2,
        TWSX_MEMFILE
    }

    //Bittiefe im einlesen
    public enum BitDepth
    {
        /// <summary>
        /// Bits per pixel used during scanning; each member name carries its depth.
        /// </summary>
        BitDepth4,
        BitDepth8,
        BitDepth24
    }

    public enum CanInputMode
    {
        /// <summary>
        /// Whether input arrives from a hardware device or is done in software.
        /// </summary>
        Hardware,
        Software
    }

    /// <summary>
    /// Anmeldemodus.
    /// </summary>
    public enum LoginMode
    {
        /// <summary>
        /// Unknown is the value when no valid login mode was determined.
        /// </summary>
        User,
        Pin,
        CardReader,
        CardReaderOrPin,
        Unknown
    }

    /// <summary>
    /// Sortierreihenfolge für E-Mails
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum EmailSortOrder
    {
        /// <summary>
        /// Field used to sort e-mails, such as date or number of attachments.
        /// </summary>
        DateTime,
        Sender,
        Subject,
        AttachmentCount
    }

    /// <summary>
    /// TR-Resi Zugriffsstufen (dynamisch setzbar)
    /// </summary>
    public enum TrResiAccessLevel
    {
        /// <summary>
        /// Which users may use the TR-RESISCAN functions: none, only administrators, or everyone.
        /// </summary>
        None,
        AdminOnly,
        All
    }

    /// <summary>
    /// Sicherheitsstufen nach TR-RESISCAN 03138 Anhang B.1 Tabelle B.1
    /// </summary>
    public enum TrResiSecurityLevel
    {
        /// <summary>
        /// Protection levels normal, high and very high (Normal, Hoch, SehrHoch), in ascending
        /// order.
        /// </summary>
        Normal,

        Hoch,

        SehrHoch
    }

    /// <summary>
    /// E-Mail-Versand-Einschränkung nach TR-RESISCAN 03138 Anhang C
    /// </summary>
    public enum TrResiEmailRestriction
    {
        /// <summary>
        /// Ranges from allowed (Erlaubt) through blocking signed documents and admin-only sending
        /// of signed documents to no e-mail at all (KeinEmail).
        /// </summary>
        Erlaubt,

        NurSignierteGesperrt,

        NurAdminDarfSignierte,

        KeinEmail
    }

    /// <summary>
    /// Application mode indicating which product is running.
    /// </summary>
    public enum AppContext
    {
        /// <summary>
        /// Undefined is the value while the running product has not been determined.
        /// </summary>
        Evdanor,
        Beconex,
        Undefined
    }

    /// <summary>
    /// Specifies which standard bookmark folder should be pre-selected when a manual file dialog opens.
    /// </summary>
    public enum BookmarkName
    {
        /// <summary>
        /// Default preselects the standard folder, Workflow the workflow folder.
        /// </summary>
        Default,
        Workflow
    }

    /// <summary>
    /// Specifies where the PDF signature should be placed.
    /// </summary>
    public enum SignaturePosition
    {
        /// <summary>
        /// Legacy behavior with manually specified coordinates.
        /// </summary>
        Custom,
        /// <summary>
        /// Fixed at bottom-left (x=30mm, y=styleHeight+30).
        /// </summary>
        BottomLeft,
        /// <summary>
        /// Fixed at bottom-center (x=pageWidth/2, y=styleHeight+30).
        /// </summary>
        BottomCenter,
        /// <summary>
        /// Fixed at bottom-right (x=pageWidth-30mm, y=styleHeight+30).
        /// </summary>
        BottomRight,
        /// <summary>
        /// Aligned with signer name above the line (below PDF content).
        /// </summary>
        BelowContent,
        /// <summary>
        /// Content-based axis alignment with gap fallback per page.
        /// </summary>
        AutoDetect
    }

    /// <summary>
    /// Specifies how signing is performed: in-process or via separate worker process.
    /// </summary>
    public enum SigningMode
    {
        /// <summary>
        /// Sign in-process via PKCS#11 (original behavior).
        /// </summary>
        InProcess,
        /// <summary>
        /// Delegate signing to a worker process started by Evdanor.Launcher.
        /// </summary>
        Worker
    }

    /// <summary>
    /// Selects which .NET mail client backend is used for sending emails.
    /// </summary>
    public enum MailerImplementation
    {
        /// <summary>
        /// Classic System.Net.Mail.SmtpClient (legacy, obsolete but stable).
        /// </summary>
        SmtpClient,
        /// <summary>
        /// MailKit with standard SMTP/STARTTLS authentication.
        /// </summary>
        MailKit,
        /// <summary>
        /// MailKit with M365 OAuth2 client credentials (Graph-style authentication).
        /// Falls back to OAuth2 auto-detection when the host is smtp.office365.com/outlook.office365.com.
        /// </summary>
        M365MailKit
    }
}
