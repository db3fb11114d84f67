/*
 * Flat record of one workflow execution: timing, scan and output settings, Ki and Osiris settings
 * and results, training data options, and measured counts, sizes and durations. It has no logic.
 * Nullable members stay null until assigned, so a reader can tell an unrecorded value from zero or
 * false. Non-nullable members read as 0, false or the enum's zero member when unset.
 */
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.Osiris;
using Evdanor.Models.Models.Ki;
using static Evdanor.Models.Models.Workflow.WorkflowTypes;
using System;

namespace Evdanor.Models.Models.Api.Statistics
{
    public class WorkflowExecutionStatisticDto
    {
        #region Running Process

        /// <summary>
        /// Both times are nullable and no duration is derived here. A reader must subtract them and
        /// check for null first, because a run without FinishedOn has no end time.
        /// </summary>
        public DateTime? StartedOn { get; set; }

        public DateTime? FinishedOn { get; set; }

        public string WorkflowName { get; set; }

        public bool IsCustomWorkflow { get; set; }

        public bool IsWorkflowVisible { get; set; }

        public bool IsCrashedWorkflow { get; set; }

        public bool IsRescan { get; set; }

        public bool IsContinueScan { get; set; }

        /// <summary>
        /// Nothing here ties RescannedPageNumber to IsRescan; either can be set without the other.
        /// </summary>
        public int? RescannedPageNumber { get; set; }

        /// <summary>
        /// Has three states: null until an outcome is assigned, then true or false.
        /// </summary>
        public bool? Succeeded { get; set; }

        public string SourceName { get; set; }

        public string Archive { get; set; }

        #endregion

        #region Workflow Settings

        /// <summary>
        /// Most settings in this region are non-nullable enums, ints or a double. An unset one
        /// reads as the enum's zero member or 0 and cannot be told apart from a real zero setting.
        /// </summary>
        public AutoContinue AutoContinue { get; set; }

        public BackgroundBleeding BackgroundBleeding { get; set; }

        public BarcodeRecognition BarcodeRecognition { get; set; }

        public BitDepths BitDepth { get; set; }

        public int Brightness { get; set; }

        public ColorDetection ColorDetection { get; set; }

        public ColorMode ColorMode { get; set; }

        public int Contrast { get; set; }

        public CropBorders CropBorders { get; set; }

        public DatevEntheften DatevEntheften { get; set; }

        public Deskewing Deskewing { get; set; }

        public DigitalImprint DigitalImprint { get; set; }

        public DocumentLength DocumentLength { get; set; }

        public EmptyPageRemover EmptyPageRemover { get; set; }

        public EmptyPageRemoverTwain EmptyPageRemoverTwain { get; set; }

        public FinancialStatement FinancialStatement { get; set; }

        public string FilenamePatternName { get; set; }

        public FinishMode FinishMode { get; set; }

        public double Gamma { get; set; }

        public Imprinter Imprinter { get; set; }

        public NoiseRemover NoiseRemover { get; set; }

        public OutputType OutputType { get; set; }

        public PDFPassword PdfPassword { get; set; }

        /// <summary>
        /// PdfEncryption is a plain int stored beside the PdfPassword enum; the two are independent
        /// values.
        /// </summary>
        public int PdfEncryption { get; set; }

        public PageSeparation PageSeparation { get; set; }

        public PageSeparationKasse PageSeparationKasse { get; set; }

        public PaperType PaperType { get; set; }

        public PunchHoleCorrection PunchHoleCorrection { get; set; }

        public ScanResolution ScanResolution { get; set; }

        public EvdanorRA EvdanorRA { get; set; }

        public SearchablePdf SearchablePdf { get; set; }

        public SlowFeeding SlowFeeding { get; set; }

        public SpeedMode SpeedMode { get; set; }

        public TakePaperAway TakePaperAway { get; set; }

        /// <summary>
        /// Target is qualified through WorkflowTypes. TargetType is a separate, nullable value of a
        /// type from the Common.Transfer namespace, stored beside it.
        /// </summary>
        public Workflow.WorkflowTypes.Target Target { get; set; }

        public Evdanor.Models.Common.Transfer.TargetType? TargetType { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public TextEnhancement2 TextEnhancement2 { get; set; }

        public int TwainThreshold { get; set; }

        public UltraSonic UltraSonic { get; set; }

        public UoSinglePagesZip UoSinglePagesZip { get; set; }

        /// <summary>
        /// From here through OcrMode the settings are nullable, so an unset option stays null
        /// rather than false or 0.
        /// </summary>
        public bool? WorkflowTwainAutoDeskew { get; set; }

        public bool? WorkflowTwainAutoRotate { get; set; }

        public bool? WorkflowProcessingAlignText { get; set; }

        public bool? WorkflowProcessingDeskew { get; set; }

        public bool? KommunaRISExport { get; set; }

        public bool? IsSelectScanSourceEnabled { get; set; }

        public int? OcrTimeout { get; set; }

        public OcrTrainedData? OcrTrainedData { get; set; }

        public OcrMode? OcrMode { get; set; }

        public TiffCompressionConfig TiffCompressionType { get; set; }

        public TiffCreationMode TiffCreationMode { get; set; }

        public PdfConformanceConfig PdfConformanceType { get; set; }

        /// <summary>
        /// Color and bitonal images each get their own value of the same PdfCompression enum from
        /// Enums.ImageProcessing.
        /// </summary>
        public Enums.ImageProcessing.PdfCompression PdfCompressionColorImage { get; set; }

        public Enums.ImageProcessing.PdfCompression PdfCompressionBitonalImage { get; set; }

        public Enums.ImageProcessing.PdfAdvancedImageCompression PdfAdvancedImageCompressionType { get; set; }

        public Enums.ImageProcessing.PdfOptionalCompression PdfOptionalCompressionType { get; set; }

        public ClassificationThreshold KiClassification { get; set; }

        #endregion

        #region Ki Settings

        /// <summary>
        /// Ki probabilities are nullable floats, and the average below is a nullable double; null
        /// means no value was assigned.
        /// </summary>
        public float? KiImageProbability { get; set; }

        public float? KiTextProbability { get; set; }

        public float? KiImageTextProbability { get; set; }

        public double? KiAverageClassificationProbability { get; set; }

        /// <summary>
        /// Unlike their neighbours, these two flags are non-nullable, so an unset flag reads as
        /// false.
        /// </summary>
        public bool KiIsOsirisProcessed { get; set; }
        
        public bool KiIsRaProcessed { get; set; }

        /// <summary>
        /// Version strings for the Osiris settings and each model are stored as given, without
        /// parsing.
        /// </summary>
        public string OsirisSettingsVersion { get; set; }

        public string OsirisImageModelVersion { get; set; }

        public string OsirisTextModelVersion { get; set; }

        public string OsirisImageTextModelVersion { get; set; }

        public string OsirisFusionModelVersion { get; set; }

        public string OsirisModelVersion { get; set; }

        public ModelType? OsirisModelType { get; set; }

        public float? OsirisModelThreshold { get; set; }
        
        public KiModelType? KiModelType { get; set; }

        public float? ImageThreshold { get; set; }

        public float? TextThreshold { get; set; }

        public float? FusionI { get; set; }

        public float? FusionJ { get; set; }

        public int? BatchSize { get; set; }

        public bool? IncludeBlankPages { get; set; }

        public bool? IncludeBackPages { get; set; }

        #endregion

        #region Train Data Settings

        /// <summary>
        /// Training data options are nullable, so null stays distinct from a false that means
        /// disabled.
        /// </summary>
        public bool? TrainDataCollectingEnabled { get; set; }

        public bool? TrainDataCreateOcr { get; set; }

        public bool? TrainDataCreateThumbnails { get; set; }

        public bool? TrainDataCreateHcPdf { get; set; }

        #endregion

        #region Execution Statistics

        /// <summary>
        /// Durations are whole milliseconds and sizes whole bytes, held in long, so large totals do
        /// not overflow an int.
        /// </summary>
        public long? TotalProcessingMilliseconds { get; set; }

        public long? ScanProcessingMilliseconds { get; set; }

        public long? KiProcessingMilliseconds { get; set; }

        public int? PageCount { get; set; }

        public int? DocumentCount { get; set; }

        public long? TotalInputSizeBytes { get; set; }

        public long? TotalOutputFileSizeBytes { get; set; }

        public int? FileCount { get; set; }

        /// <summary>
        /// Averages are stored, not computed. Setting TotalOutputFileSizeBytes to 3000 and
        /// FileCount to 3 leaves AverageFileSizeBytes null until the caller sets it, for example to
        /// 1000.
        /// </summary>
        public long? AverageFileSizeBytes { get; set; }

        public long? AverageFileProcessingMilliseconds { get; set; }

        /// <summary>
        /// Counts of rotations, separations, deletions, rescans and register changes, each null
        /// until assigned.
        /// </summary>
        public int? RotationsExecutedCount { get; set; }

        public int? SeparationsExecutedCount { get; set; }

        public int? DeletionsExecutedCount { get; set; }

        public int? RescansExecutedCount { get; set; }

        public int? RegisterChangesExecutedCount { get; set; }

        #endregion

    }
}
