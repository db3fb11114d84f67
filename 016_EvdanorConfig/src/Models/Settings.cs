/*
 * Holds the application-wide settings tree and a few small setting types it uses. Most nested
 * sections sit behind a private backing field and a getter that builds a default object when the
 * field is null, so a Settings read without that section, or one whose section was set to null,
 * still hands callers a non-null instance. Several getters also fill in null members of an
 * existing section. Because these getters store what they return, later edits through the property
 * stick, and a plain read can change state. Obsolete members remain beside the sections their
 * attributes name as replacements.
 */
using Evdanor.Models.Common.Transfer;
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Enums;
using Evdanor.Models.Models.FileName;
using Evdanor.Models.Models.Settings.Evdanor;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Evdanor.Models.Models.Workflow;

namespace Evdanor.Config.Models
{
    /// <summary>
    /// Construction sets only field initializers: CreateCacheFilesBackup is false and
    /// _filenamePatterns starts as an empty list. Every other backing field stays null until its
    /// getter first runs.
    /// </summary>
    public class Settings
    {
        public string? UoPath { get; set; }

        public string? DmsFtpPath { get; set; }

        public string? DmsSmbPath { get; set; }
        public string? EMailAdressSender { get; set; }

        public string? SmbDomain { get; set; }

        public string? SmbUsername { get; set; }

        public string? SmbPassword { get; set; }

        public string? FtpUsername { get; set; }

        public string? FtpPassword { get; set; }

        public string? EMailServer { get; set; }

        public string? EMailPassword { get; set; }

        public string? ImprinterString { get; set; }

        public ImprinterDateTypeOptions ImprinterDate { get; set; }

        /// <summary>
        /// Unlike BlankPageConfidenceBlackWhite below, this value has no substitute for zero.
        /// </summary>
        public float BlankPageConfidence { get; set; }

        private float _blankPageConfidenceBlackWhite;
        public float BlankPageConfidenceBlackWhite
        {
            // Zero is treated as unset: a stored 0 reads back as 99, while a stored 85.5 reads
            // back as 85.5. The setter stores the value as given, so assigning 0 again yields 99
            // on the next read.
            get => _blankPageConfidenceBlackWhite.Equals(0) ? 99 : _blankPageConfidenceBlackWhite;
            set => _blankPageConfidenceBlackWhite = value;
        }

        public string? FolderPath { get; set; }

        public int EmailPort { get; set; }

        public string? OcrRegisterKeyWord { get; set; }

        public string? OcrSeparationKeyWord { get; set; }

        public string? Contractor { get; set; }

        public bool UsePassiveMode { get; set; }

        public string? EMailUsername { get; set; }

        private OcrSettings? _ocrSettings;

        public OcrSettings OcrSettings
        {
            // Three steps run in order, each relying on the one before: create the default
            // section, make sure the language list exists, then make sure it is not empty. For
            // example, an assigned OcrSettings whose OcrLanguages is null comes back from the
            // first read with a list holding only German, while one holding English is returned
            // unchanged.
            get
            {
                if (_ocrSettings == null)
                {
                    _ocrSettings = new OcrSettings(5000, OcrTrainedData.Normal, OcrMode.BackgroundFilesToPdf, OcrLanguage.German);
                }
                if (_ocrSettings.OcrLanguages == null)
                {
                    _ocrSettings.OcrLanguages = new List<OcrLanguage>();
                }
                // This check runs on every read, so an empty list assigned later gets German added
                // the next time the property is read.
                if (_ocrSettings.OcrLanguages.Count == 0)
                {
                    _ocrSettings.OcrLanguages.Add(OcrLanguage.German);
                }
                return _ocrSettings;

            }
            set { _ocrSettings = value; }
        }

        /// <summary>
        /// Auto-property: this class does not copy values written here into OcrSettings, or back.
        /// </summary>
        [Obsolete("[2.3.0.1] Moved to OcrSettings")]
        public int OcrTimeout { get; set; }

        [Obsolete("replaced with ProgramSettings.EditMode")]
        public bool WhoCanModify { get; set; }

        private LdapSettings? _ldapSettings;

        public LdapSettings LdapSettings
        {
            // Creates an LdapSettings from five empty strings when none is set. The obsolete Ldap*
            // properties below are separate auto-properties and are not read into it here.
            get => _ldapSettings ?? (_ldapSettings = new LdapSettings("", "", "", "", ""));
            set => _ldapSettings = value;
        }

        [Obsolete("[2.3.0.2] moved/renamed to LdapSettings")]
        public string? LdapDomain { get; set; }

        [Obsolete("[2.3.0.2] moved/renamed to LdapSettings")]
        public string? LdapUsername { get; set; }

        [Obsolete("[2.3.0.2] moved/renamed to LdapSettings")]
        public string? LdapPassword { get; set; }

        [Obsolete("[2.3.0.2] moved/renamed to LdapSettings")]
        public string? LdapGroupName { get; set; }

        [Obsolete("[2.3.0.2] moved/renamed to LdapSettings")]
        public string? LdapOrganizationalUnit { get; set; }

        /// <summary>
        /// Paths, DocumentSettings and BarcodeTypes have no default and stay null until assigned,
        /// so callers must check them.
        /// </summary>
        public ObservableCollection<TargetPath>? Paths { get; set; }

        public DocumentSettings? DocumentSettings { get; set; }

        [Obsolete("[2.3.0.2] Moved to DocumentSettings")]
        public PdfConformanceConfig PdfConformanceType { get; set; }

        [Obsolete("[2.3.0.2] Moved to DocumentSettings")]
        public PdfViewerPageModeConfig PdfViewerPageMode { get; set; }

        [Obsolete("[2.3.0.2] Moved to DocumentSettings")]
        public PdfViewerLayoutModeConfig PdfViewerLayoutMode { get; set; }

        [Obsolete("[2.3.0.2] Moved to DocumentSettings")]
        public PdfViewerPreferenceConfig PdfViewerPreference { get; set; }

        [Obsolete("[2.3.0.2] Moved to DocumentSettings")]
        public TiffCompressionConfig TiffCompressionType { get; set; }

        [Obsolete("[2.3.0.2] Moved to DocumentSettings")]
        public PdfCompressionConfig PdfCompressionType { get; set; }

        [Obsolete("[2.3.0.2] Removed (see WorkflowSetting)")]
        public BitDepth BitDepth { get; set; }

        [Obsolete]
        public int UserAutoLogoutTimer { get; set; }

        [Obsolete]
        public int PageSplit { get; set; }

        public List<BarcodeItem>? BarcodeTypes { get; set; }

        public bool FileModeEnabled { get; set; }

        public LoginMode LoginMode { get; set; }

        private PdfSigningSettings? _pdfSigningSettings;
        public PdfSigningSettings PdfSigningSettings
        {
            // Creates a default PdfSigningSettings on the first read while the field is null;
            // SigningCardReaderName below depends on this.
            get => _pdfSigningSettings ?? (_pdfSigningSettings = new PdfSigningSettings());
            set => _pdfSigningSettings = value;
        }

        private TrResiSettings? _trResiSettings;
        public TrResiSettings TrResiSettings
        {
            get => _trResiSettings ?? (_trResiSettings = new TrResiSettings());
            set => _trResiSettings = value;
        }

        /// <summary>
        /// Forwards both ways to PdfSigningSettings, so even reading this obsolete property creates
        /// the signing section if it is missing, and assigning it writes straight into that
        /// section.
        /// </summary>
        [Obsolete("Use PdfSigningSettings.SigningCardReaderName instead")]
        public string? SigningCardReaderName
        {
            get => PdfSigningSettings.SigningCardReaderName;
            set => PdfSigningSettings.SigningCardReaderName = value;
        }

        public bool WhoIsDisplayed { get; set; }

        public bool SleepModeEnabled { get; set; }

        private ProgramSettings? _programSettings;

        public ProgramSettings ProgramSettings
        {
            // When the field is null, builds the default: culture de-DE, a 30-second auto-logout
            // (ProgramSettings documents seconds), Administrator edit mode, and
            // FlipViewSettings(6, 2, 3, 0) for both views. Each of the three checks below runs on
            // every read, independently of the others. For example, an assigned ProgramSettings
            // whose WorkflowViewSettings is null gets a fresh (6, 2, 3, 0) while its
            // UserViewSettings is kept. ViewSettings is not checked, because the ProgramSettings
            // constructor creates it.
            get
            {
                if (_programSettings == null)
                {
                    _programSettings = new ProgramSettings()
                    {
                        Culture = "de-DE",
                        UserAutoLogoutTimer = 30,
                        EditMode = EditMode.Administrator,
                        UserViewSettings = new FlipViewSettings(6, 2, 3, 0),
                        WorkflowViewSettings = new FlipViewSettings(6, 2, 3, 0),
                    };
                }

                if (_programSettings.UserViewSettings == null)
                {
                    _programSettings.UserViewSettings = new FlipViewSettings(6, 2, 3, 0);
                }

                if (_programSettings.WorkflowViewSettings == null)
                {
                    _programSettings.WorkflowViewSettings = new FlipViewSettings(6, 2, 3, 0);
                }

                // The default above does not set AutoShutdownApplication, so the very first read
                // also reaches this check and attaches a new AutoShutdown.
                if (_programSettings.AutoShutdownApplication == null)
                {
                    _programSettings.AutoShutdownApplication = new AutoShutdown();
                }

                return _programSettings;
            }
            set => _programSettings = value;
        }

        private UpdateSettings? _updateSettings;

        public UpdateSettings UpdateSettings
        {
            // Replaces the whole section only when it is null; members of an assigned
            // UpdateSettings, such as LastFoundVersion, are not filled in. The "3h", "3d" and "4d"
            // intervals are stored as text, and this class does not parse them.
            get => _updateSettings ??
                   (_updateSettings = new UpdateSettings()
                   {
                       SearchForUpdateOnStart = true,
                       UpdateCheckInterval = "3h",
                       ForceUpdateDialogAfterTimespan = "3d",
                       LastFoundVersion = new LastFoundVersion(),
                       ForceUpdateAfterTimespan = "4d",
                       DisplayNewsDialog = true
                   });
            set => _updateSettings = value;
        }

        private EvdanorApiUploadSettings? _evdanorApiUploadSettings;

        public EvdanorApiUploadSettings EvdanorApiUploadSettings
        {
            get => _evdanorApiUploadSettings ??
                   (_evdanorApiUploadSettings = new EvdanorApiUploadSettings());
            set => _evdanorApiUploadSettings = value;
        }

        private OfflineLicenseSettings? _offlineLicenseSettings;

        public OfflineLicenseSettings OfflineLicense
        {
            get => _offlineLicenseSettings ?? (_offlineLicenseSettings = new OfflineLicenseSettings());
            set => _offlineLicenseSettings = value;
        }

        public bool CreateCacheFilesBackup { get; set; } = false;

        private string? _configBackupTimespan ;
        public string? ConfigBackupTimespan
        {
            // Unlike the other getters, the "7d" fallback is returned without being stored, so the
            // field stays null and every read yields "7d" until a value is set. Assigning null
            // brings the fallback back.
            get => _configBackupTimespan ?? "7d";
            set => _configBackupTimespan = value;
        }

        private List<FilenamePattern> _filenamePatterns = new List<FilenamePattern>();

        public List<FilenamePattern> FilenamePatterns
        {
            // Because the field starts as an empty list, a fresh Settings returns that empty list.
            // The three preset patterns (Standard and Einzelseiten of PatternType.Standard, and
            // SAP of PatternType.SAP) are built only after null has been assigned; the getter then
            // stores and returns them.
            get =>
                _filenamePatterns ?? (_filenamePatterns = new List<FilenamePattern>()
                {
                    new FilenamePattern()
                    {
                        Name = "Standard",
                        Pattern = Helper.Helpers.FilenameGenerator.DefaultStructure,
                        PatternType = PatternType.Standard
                    },
                    new FilenamePattern()
                    {
                        Name = "Einzelseiten",
                        Pattern = Helper.Helpers.FilenameGenerator.DefaultStructureSinglePages,
                        PatternType = PatternType.Standard
                    },
                    new FilenamePattern()
                    {
                        Name = "SAP",
                        Pattern = Helper.Helpers.FilenameGenerator.DefaultStructureSAP,
                        PatternType = PatternType.SAP
                    }
                });
            set => _filenamePatterns = value;
        }

        private LdapSynchronizationFrequencySettings? _ldapSynchronizationFrequency;
        public LdapSynchronizationFrequencySettings LdapSynchronizationFrequency
        {
            // The default synchronizes with Frequency Never and Overwrite false.
            get => _ldapSynchronizationFrequency ?? (_ldapSynchronizationFrequency = new LdapSynchronizationFrequencySettings
            {
                Frequency = SynchronizationFrequency.Never,
                Overwrite = false
            });
            set => _ldapSynchronizationFrequency = value;
        }

        private CsvMatchingSettings? _csvMatchingSettings;
        public CsvMatchingSettings CsvMatchingSettings
        {
            get => _csvMatchingSettings ?? (_csvMatchingSettings = new CsvMatchingSettings());
            set => _csvMatchingSettings = value;
        }

        private LdapMatchingSettings? _ldapMatchingSettings;
        public LdapMatchingSettings LdapMatchingSettings
        {
            get => _ldapMatchingSettings ?? (_ldapMatchingSettings = new LdapMatchingSettings());
            set => _ldapMatchingSettings = value;
        }

        private ScannerSettings? _scannerSettings;
        public ScannerSettings ScannerSettings
        {
            get => _scannerSettings ?? (_scannerSettings = new ScannerSettings());
            set => _scannerSettings = value;
        }

        private OptionalPackages? _optionalPackages;
        public OptionalPackages OptionalPackages
        {
            // The default marks IsDatevSecurityPackageRequired as true; an assigned
            // OptionalPackages is kept as is.
            get => _optionalPackages ?? (_optionalPackages = new OptionalPackages()
            {
                IsDatevSecurityPackageRequired = true
            });
            set => _optionalPackages = value;
        }

        private KiSettings? _kiSettings;
        public KiSettings KiSettings
        {
            get
            {
                // The default has every feature flag off and builds its OcrSettings from 0,
                // OcrTrainedData.Best and BackgroundFilesToPdf. Unlike the main OcrSettings
                // property, no language is passed and no language list is filled in here.
                if (_kiSettings == null)
                {
                    _kiSettings = new KiSettings()
                    {
                        ServiceUrl = "http://localhost:8080",
                        EnableTrainDataCollection = false,
                        CreateOcr = false,
                        CreateThumbnails = false,
                        RemoveBarcodesFromThumbnails = false,
                        CreateHcPdfs = false,
                        OcrSettings = new OcrSettings(0, OcrTrainedData.Best, OcrMode.BackgroundFilesToPdf),
                        PageKasseSeparation = false
                    };
                }

                // Each of the three members is checked separately on every read, so an assigned
                // KiSettings missing only ModelVersions keeps its other values and gets a new
                // KiModelVersions.
                if (_kiSettings.OcrSettings == null)
                {
                    _kiSettings.OcrSettings = new OcrSettings(0, OcrTrainedData.Best, OcrMode.BackgroundFilesToPdf);
                }
                if (_kiSettings.ModelVersions == null)
                {
                    _kiSettings.ModelVersions = new KiModelVersions();
                }

                if (_kiSettings.KiUpdateSettings == null)
                {
                    _kiSettings.KiUpdateSettings = new KiUpdateSettings();
                }

                return _kiSettings;
            }
            set => _kiSettings = value;
        }

        private RaSettings? _raSettings;
        public RaSettings RaSettings
        {
            get => _raSettings ?? (_raSettings = new RaSettings());
            set => _raSettings = value;
        }

        private KiUploadSettings? _kiUploadSettings;
        public KiUploadSettings KiUploadSettings
        {
            // The default is inactive, with Hour 0 and Minute 0; no range check is applied to the
            // values assigned later.
            get => _kiUploadSettings ?? (_kiUploadSettings = new KiUploadSettings()
            {
                IsActive = false,
                Hour = 0,
                Minute = 0
            });
            set => _kiUploadSettings = value;
        }

        private LogSettings? _logSettings;
        public LogSettings LogSettings
        {
            get => _logSettings ?? (_logSettings = new LogSettings());
            set => _logSettings = value;
        }

        private DateTimeSettings? _dateTimeSettings;
        public DateTimeSettings DateTimeSettings
        {
            get => _dateTimeSettings ?? (_dateTimeSettings = new DateTimeSettings());
            set => _dateTimeSettings = value;
        }

        private PerformanceSettings? _performanceSettings;
        public PerformanceSettings PerformanceSettings
        {
            get => _performanceSettings ?? (_performanceSettings = new PerformanceSettings());
            set => _performanceSettings = value;
        }


        private WindowInForegroundSetting? _windowInForegroundSetting;
        public WindowInForegroundSetting WindowInForegroundSetting
        {
            get => _windowInForegroundSetting ?? (_windowInForegroundSetting = new WindowInForegroundSetting());
            set => _windowInForegroundSetting = value;
        }

        private MailReceiverSettings? _mailReceiverSettings;
        public MailReceiverSettings MailReceiverSettings
        {
            get
            {
                // Fills in both the section and its M365Settings member, so callers can reach
                // M365Settings without null checks.
                if (_mailReceiverSettings == null)
                {
                    _mailReceiverSettings = new MailReceiverSettings();
                }

                if (_mailReceiverSettings.M365Settings == null)
                {
                    _mailReceiverSettings.M365Settings = new M365Settings();
                }

                return _mailReceiverSettings;
            }
            set => _mailReceiverSettings = value;
        }

        private WindowsUpdateSetting? _windowsUpdateSetting;
        public WindowsUpdateSetting WindowsUpdateSetting
        {
            get => _windowsUpdateSetting ?? (_windowsUpdateSetting = new WindowsUpdateSetting());
            set => _windowsUpdateSetting = value;
        }

        private WindowsUpdateCheckDialogSetting? _windowsUpdateCheckDialogSetting;
        public WindowsUpdateCheckDialogSetting WindowsUpdateCheckDialogSetting
        {
            get => _windowsUpdateCheckDialogSetting ?? (_windowsUpdateCheckDialogSetting = new WindowsUpdateCheckDialogSetting());
            set => _windowsUpdateCheckDialogSetting = value;
        }

        private DeviceConfiguration? _deviceConfiguration;
        public DeviceConfiguration DeviceConfiguration
        {
            get
            {
                // Also makes sure AutoShutdown exists. This is a different object from
                // ProgramSettings.AutoShutdownApplication; the two are created separately and are
                // never linked.
                if (_deviceConfiguration == null)
                {
                    _deviceConfiguration = new DeviceConfiguration();
                }
                if (_deviceConfiguration.AutoShutdown == null)
                {
                    _deviceConfiguration.AutoShutdown = new AutoShutdown();
                }

                return _deviceConfiguration;
            }
            set => _deviceConfiguration = value;
        }

        private ProcessingSettings? _processingSettings;
        public ProcessingSettings ProcessingSettings
        {
            get => _processingSettings ?? (_processingSettings = new ProcessingSettings());
            set => _processingSettings = value;
        }

        private TargetSettings? _targetSettings;
        public TargetSettings TargetSettings
        {
            get => _targetSettings ?? (_targetSettings = new TargetSettings());
            set => _targetSettings = value;
        }

        /// <summary>
        /// The field has no nullable annotation, yet the getter treats null the same way as the
        /// other sections do.
        /// </summary>
        private M365OneDriveSetting _m365OneDriveSetting;
        public M365OneDriveSetting M365OneDriveSetting
        {
            get => _m365OneDriveSetting ?? (_m365OneDriveSetting = new M365OneDriveSetting());
            set => _m365OneDriveSetting = value;
        }

        private KommunaRISSettings _kommunaRISSettings;
        public KommunaRISSettings KommunaRISSettings
        {
            get => _kommunaRISSettings ?? (_kommunaRISSettings = new KommunaRISSettings());
            set => _kommunaRISSettings = value;
        }
    }

    /// <summary>
    /// Defaults are enabled with a 20-second interval. The name list is created on the first read,
    /// and after null is assigned the next read creates a new empty list.
    /// </summary>
    public class WindowInForegroundSetting
    {
        public bool IsEnabled { get; set; } = true;
        public int IntervalInSeconds { get; set; } = 20;
        private List<string>? _foregroundWindowNames;

        public List<string> ForegroundWindowNames
        {
            get => _foregroundWindowNames ?? (_foregroundWindowNames = new List<string>());
            set => _foregroundWindowNames = value;
        }
    }

    public class WindowsUpdateSetting
    {
        public bool IsEnabled { get; set; }
        /// <summary>
        /// The default time is 10:00 with IsEnabled false; Hour and Minute accept any int, since
        /// nothing here checks their range.
        /// </summary>
        public int Hour { get; set; } = 10;
        public int Minute { get; set; } = 0;
    }

    /// <summary>
    /// Every member starts false or 0.
    /// </summary>
    public class WindowsUpdateCheckDialogSetting
    {
        public bool IsEnabled { get; set; }
        public bool EnableOnlyForWindows10UpdateRequired { get; set; }
        public int StartingHour { get; set; }
        public int CheckIntervalInMinutes { get; set; }
    }

    /// <summary>
    /// A ProgramSettings built directly gets none of the defaults supplied by
    /// Settings.ProgramSettings: Culture is null, EditMode holds the enum default, and both flip
    /// view settings are null. Location and Culture are public fields, not properties.
    /// </summary>
    public class ProgramSettings
    {
        public string? Location;

        public string? Culture;

        /// <summary>
        /// in seconds
        /// </summary>
        public int UserAutoLogoutTimer { get; set; }

        public bool ColorBlindModeActive { get; set; }

        public bool PageControl { get; set; }

        /// <summary>
        /// The initializers set the sample rate to 33 and turn blending of thirds on.
        /// </summary>
        public int PageControlSampleRate { get; set; } = 33;

        public bool PageControlBlendThirds { get; set; } = true;

        public EditMode EditMode { get; set; }

        public FlipViewSettings UserViewSettings { get; set; }

        public FlipViewSettings WorkflowViewSettings { get; set; }

        public UserOrder UserOrder { get; set; }

        public bool AdminLast { get; set; }

        public UoFolderOrder UoFolderOrder { get; set; }

        public BookmarkName BookmarkName { get; set; }

        public AutoShutdown? AutoShutdownApplication { get; set; }

        public bool KommunaRISExport { get; set; }
        
        public ViewSettings ViewSettings { get; set; }

        public bool FilterWorkflows { get; set; }

        /// <summary>
        /// Creates ViewSettings so that every new instance has one; Settings.ProgramSettings relies
        /// on this and does not check it.
        /// </summary>
        public ProgramSettings()
        {
            ViewSettings = new ViewSettings();
        }
    }

    public class ViewSettings
    {
        public ImageViewSettings? ThumbnailImageViewSettings { get; set; }
        public ImageViewSettings? PreviewImageViewSettings { get; set; }

        /// <summary>
        /// Both image view settings are created here even though they are typed nullable, so they
        /// are null only after an assignment.
        /// </summary>
        public ViewSettings()
        {
            ThumbnailImageViewSettings = new ImageViewSettings();
            PreviewImageViewSettings = new ImageViewSettings();
        }
    }
}
