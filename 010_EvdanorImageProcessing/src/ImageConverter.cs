/*
 * Converts image files between formats with GdPicture. Each conversion call opens its own
 * GdPictureImaging or GdPicturePDF, loads the source, applies any requested changes, saves, and
 * releases. Every constructor checks the logger and then activates the license through the
 * inherited InitGdPicture, so a converter is ready to use once built. ConvertFile applies resize,
 * scale, DPI and color mode in that fixed order before saving. ConvertMetaFile reports failed
 * steps through the inherited error event instead of stopping. SeparatePages copies chosen PDF
 * pages into a new PDF file.
 */
using GdPicture14.Imaging;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.ImageProcessing;

using GdPicture14;
using Models;
using Logging.Interfaces;

/// <summary>
/// Class to convert image data
/// </summary>
public class ImageConverter : GdPictureInit, IImageConverter
{
	/// <summary>
	/// Every resize and scale call passes this mode, so all resampling uses the same quality.
	/// </summary>
	private const GdPictureInterpolationMode INTERPOLATION_MODE = GdPictureInterpolationMode.HighQualityBicubic;

	private readonly ILogger _log;
	/// <summary>
	/// Only ConvertFile uses this helper, and only when a color mode is passed.
	/// </summary>
	private readonly IColorModeHelper _colorModeHelper;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="logger"></param>
	/// <param name="licenseMode">License mode to activate GdPicture</param>
	/// <exception cref="Exception">Fatal if null</exception>
	public ImageConverter(ILogger logger, LicenseMode licenseMode = LicenseMode.Live)
	{
		_log = logger ?? throw new Exception("ILogger not initialized!");

		// When no helper is injected, a default one is built from the same logger.
		_colorModeHelper = new ColorModeHelper(_log);

		// This runs after the fields are set. Each converter creates its own activation object,
		// but the activation's static flag means the key is registered at most once per process
		// after success. An unsupported licenseMode makes the constructor throw.
		InitGdPicture(_log, licenseMode);
	}

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="logger"></param>
	/// <param name="colorModeHelper">Helper functions for color manipulation</param>
	/// <param name="licenseMode">License mode to activate GdPicture</param>
	/// <exception cref="Exception">Fatal if null</exception>
	public ImageConverter(ILogger logger, IColorModeHelper colorModeHelper, LicenseMode licenseMode = LicenseMode.Live)
	{
		_log = logger ?? throw new Exception("ILogger not initialized!");
		_colorModeHelper = colorModeHelper ?? throw new Exception("IColorModeHelper not initialized!");

		InitGdPicture(_log, licenseMode);
	}

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="logger"></param>
	/// <param name="imageDimensionHelper">Helper functions for image dimensions</param>
	/// <param name="colorModeHelper"></param>
	/// <param name="licenseMode">License mode to activate GdPicture</param>
	/// <exception cref="Exception"></exception>
	public ImageConverter(
		ILogger logger,
		IImageDimensionHelper imageDimensionHelper,
		IColorModeHelper colorModeHelper,
		LicenseMode licenseMode = LicenseMode.Live)
	{
		_log = logger ?? throw new Exception("ILogger not initialized!");
		_colorModeHelper = colorModeHelper ?? throw new Exception("IColorModeHelper not initialized!");

		InitGdPicture(_log, licenseMode);
	}

	/// <summary>
	/// Converts image type into another
	/// </summary>
	/// <param name="srcFile"></param>
	/// <param name="targetFile"></param>
	/// <param name="targetFileExtension"></param>
	/// <param name="width"></param>
	/// <param name="height"></param>
	/// <param name="keepAspect"></param>
	/// <param name="scalePercent"></param>
	/// <param name="colorMode"></param>
	/// <param name="dpi"></param>
	/// <returns></returns>
	public bool ConvertFile(
		string srcFile,
		string targetFile,
		FileExtension targetFileExtension,
		int? dpi = null,
		int? width = null,
		int? height = null,
		KeepAspectType? keepAspect = null,
		float? scalePercent = null,
		ColorMode? colorMode = null)
	{
		_log.Info(
			$"ConvertFile( srcFile: '{srcFile}', targetFile: '{targetFile}', targetFileExtension: '{targetFileExtension}', dpi: {dpi}, width: {width}, height: {height}, keepAspect: {keepAspect}, scalePercent: {scalePercent}, colorMode: {colorMode} )");

		using (var gdPictureImaging = new GdPictureImaging())
		{
			// Starts at 0 so the finally block has a value to release even when loading throws
			// before an id is assigned.
			var imageId = 0;

			try
			{
				// load file
				imageId = gdPictureImaging.CreateGdPictureImageFromFile(srcFile);

				// check
				var status = gdPictureImaging.GetStat();

				// Returning here still runs the finally block, which releases the image id.
				if (status != GdPictureStatus.OK)
				{
					_log.Error("CreateGdPictureImageFromFile returned " + status);
					return false;
				}

				// if parameters given, resize image
				if (width != null && height != null)
				{
					// Only an explicit None stretches to the exact size. A null keepAspect, which
					// is the default, takes the aspect-keeping branch.
					if (keepAspect == KeepAspectType.None)
					{
						gdPictureImaging.Resize(imageId, width.Value, height.Value, INTERPOLATION_MODE);
					}
					else
					{
						var imgHeight = gdPictureImaging.GetHeight(imageId);
						var imgWidth = gdPictureImaging.GetWidth(imageId);

						// The dimension with the larger ratio limits the fit. For example, a
						// 2000x1000 source with a 500x500 target gives heightRatio 2 and
						// widthRatio 4, so the image is resized to width 500 and height 250, which
						// fits inside the box.
						var heightRatio = (float)imgHeight / height.Value;
						var widthRatio = (float)imgWidth / width.Value;

						if (heightRatio >= widthRatio)
						{
							gdPictureImaging.ResizeHeightRatio(imageId, height.Value, INTERPOLATION_MODE);
						}
						else
						{
							gdPictureImaging.ResizeWidthRatio(imageId, width.Value, INTERPOLATION_MODE);
						}
					}
				}

				// if scale given, resize image
				if (scalePercent != null)
				{
					// Scale runs after any pixel resize, so the two changes compound.
					gdPictureImaging.Scale(imageId, scalePercent.Value, INTERPOLATION_MODE);
				}

				// if dpi given, apply change
				if (dpi != null)
				{
					// Both axes get the same resolution value.
					gdPictureImaging.SetHorizontalResolution(imageId, dpi.Value);
					gdPictureImaging.SetVerticalResolution(imageId, dpi.Value);
				}

				// if color mode given, apply color change
				if (colorMode is not null)
				{
					_colorModeHelper.SetColorMode(gdPictureImaging, imageId, colorMode.Value);
				}

				// save as type
				var saveImageStatus = GdPictureStatus.GenericError;
				// An extension outside these four cases leaves saveImageStatus at GenericError, so
				// the method returns false without writing a file.
				switch (targetFileExtension)
				{
					case FileExtension.Jpeg:

						// JPEG output is always saved at quality 100 here; ConvertToCompressedJpeg
						// lets the caller choose the quality.
						saveImageStatus = gdPictureImaging.SaveAsJPEG(imageId, targetFile, 100);

						break;
					case FileExtension.Pdf:

						saveImageStatus = gdPictureImaging.SaveAsPDF(imageId, targetFile, false,
							string.Empty,
							string.Empty,
							string.Empty,
							string.Empty,
							string.Empty
						);

						break;
					case FileExtension.Png:

						saveImageStatus = gdPictureImaging.SaveAsPNG(imageId, targetFile);

						break;
					case FileExtension.Tiff:

						saveImageStatus = gdPictureImaging.SaveAsTIFF(imageId, targetFile, TiffCompression.TiffCompressionAUTO,
							100);

						break;
				}

				// check
				return saveImageStatus == GdPictureStatus.OK;
			}
			catch (Exception e)
			{
				// The exception is logged and turned into false; the finally block still releases
				// the image.
				_log.Exception(e);
				return false;
			}
			finally
			{
				gdPictureImaging.ReleaseGdPictureImage(imageId);
			}
		}
	}

	/// <summary>
	/// Resizes given image based on width and height
	/// </summary>
	private void ResizeByPixel(GdPictureImaging gdPictureImaging,
		int imageId,
		int width,
		int height,
		KeepAspectType keepAspect)
	{
		_log.FileProcessing($"ResizeByPixel( width: '{width}', height: '{height}', keepAspect: '{keepAspect}')");

		if (keepAspect != KeepAspectType.None)
		{
			var imgHeight = gdPictureImaging.GetHeight(imageId);
			var imgWidth = gdPictureImaging.GetWidth(imageId);

			_log.FileProcessing($"resizing from '{imgWidth}/{imgHeight}' -> '{width}/{height}' ...");

			// The axis is chosen by comparing the target width and height, not the source shape. A
			// target of 800x600 always resizes by width to 800, whatever shape the source has.
			if (width > height) // Landscape
			{
				gdPictureImaging.ResizeWidthRatio(imageId, width, INTERPOLATION_MODE);
			}
			else //Portrait
			{
				gdPictureImaging.ResizeHeightRatio(imageId, height, INTERPOLATION_MODE);
			}
		}
		else
		{
			gdPictureImaging.Resize(imageId, width, height, INTERPOLATION_MODE);
		}
	}

	/// <summary>
	/// Convert meta file 
	/// </summary>
	/// <param name="metaFile">SVG or EMF</param>
	/// <param name="targetFile"></param>
	/// <param name="targetFileExtension"></param>
	/// <param name="scaleBy"></param>
	/// <returns></returns>
	public bool ConvertMetaFile(
		string metaFile,
		string targetFile,
		FileExtension targetFileExtension,
		float? scaleBy = null)
	{
		_log.Info(
			$"ConvertMetaFile( metaFile: '{metaFile}', targetFile: '{targetFile}', targetFileExtension: '{targetFileExtension}', scaleBy: {scaleBy} )");

		using (var gdPictureImaging = new GdPictureImaging())
		{
			var imageId = 0;
			try
			{
				imageId = gdPictureImaging.CreateGdPictureImageFromFile(metaFile);

				// check
				var status = gdPictureImaging.GetStat();

				// A failed load raises the error event but does not stop the method; the save
				// status then decides the return value.
				HandleGdPictureStatus("CreateGdPictureImageFromFile", status, imageId, metaFile);

				// save as type
				var saveImageStatus = GdPictureStatus.GenericError;
				switch (targetFileExtension)
				{
					case FileExtension.Jpeg:

						saveImageStatus = gdPictureImaging.SaveAsJPEG(imageId, targetFile, 100);

						break;
					case FileExtension.Pdf:

						saveImageStatus = gdPictureImaging.SaveAsPDF(imageId, targetFile, false,
							string.Empty,
							string.Empty,
							string.Empty,
							string.Empty,
							string.Empty
						);

						break;
					case FileExtension.Png:

						saveImageStatus = gdPictureImaging.SaveAsPNG(imageId, targetFile);

						break;
					case FileExtension.Tiff:

						saveImageStatus = gdPictureImaging.SaveAsTIFF(imageId, targetFile, TiffCompression.TiffCompressionAUTO,
							100);

						break;
				}

				// The operation name is built from the extension, for example "SaveAs...Png", so
				// event handlers can tell which save failed.
				HandleGdPictureStatus($"SaveAs...{targetFileExtension}", saveImageStatus, imageId, metaFile);

				// The release status is only reported through the error event and does not change
				// the return value.
				var releaseStatus = gdPictureImaging.ReleaseGdPictureImage(imageId);

				HandleGdPictureStatus("ReleaseGdPictureImage", releaseStatus, imageId, metaFile);

				// check
				return saveImageStatus == GdPictureStatus.OK;
			}
			catch (Exception e)
			{
				_log.Exception(e);

				return false;
			}
			finally
			{
				gdPictureImaging.ReleaseGdPictureImage(imageId);
			}
		}
	}

	/// <summary>
	/// Methods to be used CURRENTLY
	/// </summary>
	/// <param name="svgFile"></param>
	/// <param name="targetFile"></param>
	/// <param name="targetFileExtension"></param>
	/// <returns></returns>

	public bool ConvertSvg(
		string svgFile,
		string targetFile,
		FileExtension targetFileExtension)
	{
		// No scale factor is passed, so the SVG is converted at its loaded size.
		return ConvertMetaFile(svgFile, targetFile, targetFileExtension);
	}

	public bool ConvertToCompressedJpeg(
		String srcFile,
		String trgFile,
		int jpegQuality = 75,
		bool progressive = true,
		JpegSubsamplingMode jpegSubsamplingMode = JpegSubsamplingMode.Default)
	{
		_log.DocumentProcessing(
			$"ConvertToCompressedJpeg( srcFile: '{srcFile}', trgFile: '{trgFile}', jpegQuality: '{jpegQuality}', progressive: '{progressive}', jpegSubsamplingMode: '{jpegSubsamplingMode}' )");

		using (var gdPictureImaging = new GdPictureImaging())
		{
			var imageId = gdPictureImaging.CreateGdPictureImageFromFile(srcFile);

			// Each GdPicture step is checked in turn. The first non-OK status is logged and ends
			// the method with false.
			var status = gdPictureImaging.GetStat();
			if (status != GdPictureStatus.OK)
			{
				_log.Error("CreateGdPictureImageFromFile returned " + status);
				return false;
			}

			// convert subsampling
			var subsampling =
				GdPictureEnumHelper.TryConvertEnum(jpegSubsamplingMode,
					default(JPEGSubsamplingMode));

			// jpeg convert
			status = gdPictureImaging.SaveAsJPEG(imageId, trgFile, jpegQuality, progressive, subsampling);

			// jpegQuality, progressive and the converted subsampling value all go to this single
			// SaveAsJPEG call.
			if (status != GdPictureStatus.OK)
			{
				_log.Error("SaveAsJPEG returned " + status);
				return false;
			}

			status = gdPictureImaging.ReleaseGdPictureImage(imageId);
			if (status != GdPictureStatus.OK)
			{
				_log.Error("ReleaseGdPictureImage returned " + status);
				return false;
			}
		}

		// True means the load, the save and the release all returned OK.
		return true;
	}


	/// <summary>
	/// The parameter type is qualified because the unqualified TiffCompression in this file refers
	/// to GdPicture's enum, as used in the SaveAsTIFF calls. By default the output is uncompressed,
	/// and jpegQuality is passed on to SaveAsTIFF.
	/// </summary>
	public bool ConvertToTiff(string srcFile,
		string trgFile,
		Models.Enums.TiffCompression tiffCompression = Models.Enums.TiffCompression.TiffCompressionNONE,
		int jpegQuality = 75)
	{
		_log.DocumentProcessing(
			$"ConvertToTiff( srcFile: '{srcFile}', trgFile: '{trgFile}', tiffCompression: '{tiffCompression}', jpegQuality: '{jpegQuality}' )");


		using (var gdPictureImaging = new GdPictureImaging())
		{
			var imageId = gdPictureImaging.CreateGdPictureImageFromFile(srcFile);

			var status = gdPictureImaging.GetStat();
			if (status != GdPictureStatus.OK)
			{
				_log.Error("CreateGdPictureImageFromFile returned " + status);
				return false;
			}


			// convert compression
			var convertTiffCompression =
				GdPictureEnumHelper.TryConvertEnum(tiffCompression, TiffCompression.TiffCompressionNONE);

			// tiff
			status = gdPictureImaging.SaveAsTIFF(imageId, trgFile, convertTiffCompression, jpegQuality);
			// The converted compression value decides how the TIFF is encoded; a non-OK save is
			// logged and returns false.
			if (status != GdPictureStatus.OK)
			{
				_log.Error("SaveAsTIFF returned " + status);
				return false;
			}

			status = gdPictureImaging.ReleaseGdPictureImage(imageId);
			if (status != GdPictureStatus.OK)
			{
				_log.Error("ReleaseGdPictureImage returned " + status);
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Extracts some pages from a PDF file and creates another file containing these pages.
	/// </summary>
	/// <param name="pdf"></param>
	/// <param name="target"></param>
	public bool SeparatePages(string pdf, string target, List<int> pagesToSeparate)
	{
		var pdfToExtractPagesFrom = new GdPicturePDF();
		var extractedPagesPdf = new GdPicturePDF();
		// success becomes true only after the source status check passes. It returns to false on
		// any failed clone or any failed step that finishes the file.
		var success = false;

		if (pdfToExtractPagesFrom.LoadFromFile(pdf) == GdPictureStatus.OK &&
		    extractedPagesPdf.NewPDF() == GdPictureStatus.OK)
		{
			// ".pdf" is always appended, so target should have no extension: "out/part" is written
			// as "out/part.pdf".
			var path = target;
			var extension = ".pdf";

			if (pdfToExtractPagesFrom.GetStat() == GdPictureStatus.OK)
			{
				success = true;
				// Page numbers are passed unchanged to ClonePage, in list order; duplicates are
				// cloned again. An empty list keeps success true and saves an empty PDF.
				foreach (var pageNumber in pagesToSeparate)
				{
					if (extractedPagesPdf.ClonePage(pdfToExtractPagesFrom, pageNumber) !=
					    GdPictureStatus.OK)
					{
						_log.Error("Error occurred when cloning the page. Status: " +
						           extractedPagesPdf.GetStat());
						success = false;
						// After a failed clone, the pages cloned so far are still saved below, but
						// the method returns false.
						break;
					}
				}

				// Short-circuit evaluation runs these steps in order: remove unused resources,
				// save with the overwrite flag, close, then start a new PDF. The first step that
				// fails skips the rest.
				if (extractedPagesPdf.RemoveUnusedResources() != GdPictureStatus.OK ||
				    extractedPagesPdf.SaveToFile($"{path + extension}", true) !=
				    GdPictureStatus.OK ||
				    extractedPagesPdf.CloseDocument() != GdPictureStatus.OK ||
				    extractedPagesPdf.NewPDF() != GdPictureStatus.OK)
				{
					_log.Error("Error occurred when handling destination file. Status: " +
					           extractedPagesPdf.GetStat());
					success = false;
				}
			}
			else
			{
				_log.Error(
					"Error occurred in GetPageCount() method. Status: " +
					pdfToExtractPagesFrom.GetStat());
			}
		}
		else
		{
			_log.Error("The documents can't be loaded or created.");
		}


		// Both documents are disposed here whichever branch ran, before the result is returned.
		pdfToExtractPagesFrom.Dispose();
		extractedPagesPdf.Dispose();
		return success;
	}
}
