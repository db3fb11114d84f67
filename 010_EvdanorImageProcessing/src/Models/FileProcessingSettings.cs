/*
 * Holds the options for processing one file in two shapes. FileProcessingSettings is a flat set of
 * flags and values, while FileProcessingSettings2 groups the same options into processing,
 * detection and output-file sections. ConvertToOldFileProcessingSettings turns the grouped form
 * into the flat one field by field, so code that reads the flat form can be fed from the grouped
 * one. Both forms default the blank-page confidence to 99 and the JPEG quality to 90.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.ImageProcessing.Models.FileProcessing;
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Models.Settings.Evdanor;

namespace Evdanor.ImageProcessing.Models;

public class FileProcessingSettings
{
	public bool DetectEmptyPages { get; set; }
	public const float BLANK_PAGE_CONFIDENCE = 99;
	/// <summary>
	/// Defaults to the BLANK_PAGE_CONFIDENCE constant (99) rather than zero, unlike the other
	/// numeric settings here.
	/// </summary>
	public float BlankPageConfidence { get; set; } = BLANK_PAGE_CONFIDENCE;
	public bool DetectBarcodes { get; set; }

	public List<BarcodeType> SearchBarcodeTypes { get; set; } = [];
	public bool DetectOcr { get; set; }
	public bool DetectColorMode { get; set; }
	public bool Deskew { get; set; }
	public bool AlignText { get; set; }
	public bool CropBorders { get; set; }
	public string? DigitalImprinterText { get; set; }
	public bool RemovePunchHoles { get; set; }
	public bool RemovePunchHolesOptimized { get; set; }
	public ChangeColorMode ChangeColorMode { get; set; }
	public ProcessBitDepth ProcessBitDepth { get; set; }
	public ProcessDpi Resolution { get; set; }
	public ProcessDataType ProcessDataType { get; set; }
	public int MaxWidth { get; set; }
	public int MaxHeight { get; set; }

	public int JpegQuality { get; set; } = 90;

	public string? TargetFile { get; set; }
	public TiffCompression TiffCompression { get; set; }
	public bool SaveJpegProgressive { get; set; }
	/// <summary>
	/// Only OcrSetting gets an instance in the constructor. OcrSettingsRotation and
	/// OcrSettingsBlankPageDetection stay null until assigned.
	/// </summary>
	public OcrSettings OcrSetting { get; set; }
	public OcrSettings OcrSettingsRotation { get; set; }
	public OcrSettings OcrSettingsBlankPageDetection { get; set; }

	public FileProcessingSettings()
	{
		OcrSetting = new OcrSettings();
	}

	/// <summary>
	/// Leaves out DigitalImprinterText, RemovePunchHolesOptimized, ProcessBitDepth and the rotation
	/// and blank-page OCR settings, so text built from it does not show those values.
	/// </summary>
	public override string ToString()
	{
		return $"FileProcessingSettings - DetectEmptyPages: {DetectEmptyPages}, BlankPageConfidence: {BlankPageConfidence}, DetectBarcodes: {DetectBarcodes}, SearchBarcodeTypes: '{string.Join(", ", SearchBarcodeTypes)}', DetectOcr: {DetectOcr}, DetectColorMode: {DetectColorMode}, Deskew: {Deskew}, AlignText: {AlignText}, CropBorders: {CropBorders}, RemovePunchHoles: {RemovePunchHoles}, ChangeColorMode: {ChangeColorMode}, Resolution: {Resolution}, ProcessDataType: {ProcessDataType}, MaxWidth: {MaxWidth}, MaxHeight: {MaxHeight}, TargetFile: '{TargetFile}', JpegQuality: {JpegQuality}, TiffCompression: {TiffCompression}, SaveJpegProgressive: {SaveJpegProgressive}, OcrSettings: {OcrSetting}";
	}
}


public class FileProcessingSettings2
{
	public ProcessingSettings2 Processing { get; set; } = new ProcessingSettings2();
	public DetectionSettings Detection { get; set; } = new DetectionSettings();
	public OutputFileSettings OutputFile { get; set; } = new OutputFileSettings();

	/// <summary>
	/// Fills every field of the flat form from the grouped sections, while
	/// BarcodeDetectionSettings.SearchMode has no flat counterpart and is dropped. Lists and
	/// OcrSettings objects are handed over by reference, so changing them on the result also
	/// changes this object.
	/// </summary>
	public FileProcessingSettings ConvertToOldFileProcessingSettings()
	{
		// The object initializer runs after the constructor, so OcrSetting is replaced by
		// Detection.Ocr.OcrSettings even when that is null, discarding the instance the
		// constructor created.
		return new FileProcessingSettings()
		{
			AlignText = Processing.AlignText,
			BlankPageConfidence = Detection.EmptyPage.BlankPageConfidence,
			ChangeColorMode = Processing.ChangeColorMode,
			CropBorders = Processing.CropBorders,
			Deskew = Processing.Deskew,
			DetectBarcodes = Detection.Barcode.DetectBarcodes,
			DetectColorMode = Detection.ColorMode.DetectColorMode,
			DetectEmptyPages = Detection.EmptyPage.DetectEmptyPages,
			DetectOcr = Detection.Ocr.DetectOcr,
			DigitalImprinterText = Processing.DigitalImprinterText,
			JpegQuality = OutputFile.JpegQuality,
			MaxHeight = Processing.MaxHeight,
			MaxWidth = Processing.MaxWidth,
			OcrSetting = Detection.Ocr.OcrSettings,
			OcrSettingsBlankPageDetection = Detection.EmptyPage.OcrSettings,
			OcrSettingsRotation = Processing.OcrSettingsRotation,
			ProcessBitDepth = Processing.ProcessBitDepth,
			ProcessDataType = Processing.ProcessDataType,
			RemovePunchHoles = Processing.RemovePunchHoles,
			RemovePunchHolesOptimized = Processing.RemovePunchHolesOptimized,
			Resolution = Processing.Resolution,
			SaveJpegProgressive = OutputFile.SaveJpegProgressive,
			SearchBarcodeTypes = Detection.Barcode.SearchBarcodeTypes,
			TargetFile = OutputFile.TargetFile,
			TiffCompression = OutputFile.TiffCompression,
		};
	}
}

public class ProcessingSettings2
{
	public bool Deskew { get; set; }
	public bool AlignText { get; set; }
	public bool CropBorders { get; set; }
	public string? DigitalImprinterText { get; set; }
	public bool RemovePunchHoles { get; set; }
	public bool RemovePunchHolesOptimized { get; set; }
	public Models.Enums.ChangeColorMode ChangeColorMode { get; set; }
	public Models.Enums.ProcessBitDepth ProcessBitDepth { get; set; }
	public ProcessDpi Resolution { get; set; }
	public ProcessDataType ProcessDataType { get; set; }
	public int MaxWidth { get; set; }
	public int MaxHeight { get; set; }

	/// <summary>
	/// Gets an instance by default, unlike the OcrSettings of EmptyPageDetectionSettings and
	/// OcrDetectionSettings, which start as null.
	/// </summary>
	public OcrSettings OcrSettingsRotation { get; set; } = new OcrSettings();
}

public class DetectionSettings
{
	public EmptyPageDetectionSettings EmptyPage { get; set; } = new EmptyPageDetectionSettings();
	public OcrDetectionSettings Ocr { get; set; } = new OcrDetectionSettings();
	public BarcodeDetectionSettings Barcode { get; set; } = new BarcodeDetectionSettings();
	public ColorModeDetectionSettings ColorMode { get; set; } = new ColorModeDetectionSettings();
}

public class EmptyPageDetectionSettings
{
	/// <summary>
	/// Same value as FileProcessingSettings.BLANK_PAGE_CONFIDENCE but a separate private constant,
	/// so changing one default does not change the other.
	/// </summary>
	private const float BLANK_PAGE_CONFIDENCE = 99;
	public bool DetectEmptyPages { get; set; }
	public float BlankPageConfidence { get; set; } = BLANK_PAGE_CONFIDENCE;
	public OcrSettings OcrSettings { get; set; }
}

public class OcrDetectionSettings
{
	public bool DetectOcr { get; set; }
	public OcrSettings OcrSettings { get; set; }
}

public class BarcodeDetectionSettings
{
	public bool DetectBarcodes { get; set; }
	public BarcodeSearchMode SearchMode { get; set; }
	public List<BarcodeType> SearchBarcodeTypes { get; set; } = [];
}

public class ColorModeDetectionSettings
{
	public bool DetectColorMode { get; set; }
}

public class OutputFileSettings
{
	public string? TargetFile { get; set; }
	public TiffCompression TiffCompression { get; set; }
	public bool SaveJpegProgressive { get; set; }
	/// <summary>
	/// Same default of 90 as the flat form, so a conversion without an explicit quality keeps 90.
	/// </summary>
	public int JpegQuality { get; set; } = 90;
}
