/*
 * Reads barcodes from documents with the GdPicture toolkit. Detect1DBarcodes renders each page of
 * a PDF and keeps only the first Code 39 or Code 128 value per page. DetectAllBarcodes loads an
 * image, or takes one already loaded, and hands it to DetectBarcodes, which walks the requested
 * BarcodeType values, runs the matching ReadBarcodes reader and groups the hits by type. Each
 * reader scans, copies every result's value and corner coordinates through GetBarcodePosition,
 * then clears that reader's results, so positions must be read before the clear. Scan modes are
 * translated from the shared BarcodeScanMode by enum name, and all instances share one static
 * logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GdPicture14;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Annotations;
using Evdanor.Models.Common.Workflow;

namespace Evdanor.ImageProcessing;

/// <summary>
/// GdPicture setup and the HandleGdPictureStatus check come from GdPictureInit; the constructor
/// runs InitGdPicture with the license mode before any method of the instance can be called.
/// </summary>
public class BarcodeDetection : GdPictureInit, IBarcodeDetection
{
  /// <summary>
  /// Static, so each construction replaces the logger used by every instance, including instances
  /// created earlier.
  /// </summary>
  private static ILogger _log;

  public BarcodeDetection(ILogger logger, LicenseMode licenseMode)
  {
    // A null logger is rejected before GdPicture is initialised, since InitGdPicture and every
    // reader below log through _log.
    _log = logger ?? throw new Exception("ILogger not initialized!");
    InitGdPicture(_log, licenseMode);
  }

  /// <summary>
  /// Returns one string per page whose scan returns OK: the first barcode value found, or an empty
  /// string when that page has none. A page whose scan fails adds nothing, so the list can be
  /// shorter than the page count and its positions then no longer match page numbers. Failures to
  /// load the file or read its page count throw instead.
  /// </summary>
  [CanBeNull]
  public List<string> Detect1DBarcodes(string inputFile)
  {
    string value = null;
    int imageId;
    List<string> barcodeStringList = new();

    GdPictureImaging gdPictureImaging = new();
    GdPicturePDF gdPicturePdf = new();
    // The input is opened as a PDF; a load failure becomes an exception carrying the GdPicture
    // status.
    GdPictureStatus status = gdPicturePdf.LoadFromFile(inputFile);
    if (status != GdPictureStatus.OK)
    {
      throw new Exception("Error occurred during image processing (LoadFromFile): " + status);
    }

    int pageCount = gdPicturePdf.GetPageCount();
    // GetPageCount returns only a number, so its success is read afterwards from GetStat.
    status = gdPicturePdf.GetStat();
    if (status != GdPictureStatus.OK)
    {
      throw new Exception("Error occurred during image processing (GetPageCount): " + status);
    }

    // Pages are selected from 1 up to and including pageCount; a three-page file selects pages 1,
    // 2 and 3.
    for (int i = 1; i <= pageCount; i++)
    {
      gdPicturePdf.SelectPage(i);
      // Each page is rendered into a new GdPicture image at 200; its id is released at the end of
      // the same iteration so one image exists per page at a time.
      imageId = gdPicturePdf.RenderPageToGdPictureImage(200.0f, true);
      // Only Code 39 and Code 128 are searched, combined as flags into one reader type.
      Barcode1DReaderType barcodeType =
        Barcode1DReaderType.Barcode1DReaderCode39 | Barcode1DReaderType.Barcode1DReaderCode128;
      // The last argument, the same slot ReadBarcodes1D fills with the caller's expected count, is
      // 1 here, matching that only barcode 1 is read below.
      if (gdPictureImaging.Barcode1DReaderDoScan(imageId, Barcode1DReaderScanMode.BestQuality, barcodeType, false, 1) ==
          GdPictureStatus.OK)
      {
        if (gdPictureImaging.Barcode1DReaderGetBarcodeCount() > 0)
        {
          // Result indexes start at 1, so this is the first barcode the reader reports.
          value = gdPictureImaging.Barcode1DReaderGetBarcodeValue(1);
          barcodeStringList.Add(value);
        }
        else
        {
          barcodeStringList.Add("");
        }

        // Clears the reader's results so the next page's count and values start empty.
        gdPictureImaging.Barcode1DReaderClear();
      }

      gdPictureImaging.ReleaseGdPictureImage(imageId);
    }

    gdPicturePdf.Dispose();
    gdPictureImaging.Dispose();
    return barcodeStringList;
  }

  /// <summary>
  /// Loads an image file, searches it for every BarcodeType value and releases the image; the
  /// statuses after loading and after releasing both go to HandleGdPictureStatus. The using block
  /// disposes the imaging object on every exit path, including the return.
  /// </summary>
  public List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> DetectAllBarcodes(string inputFile,
    BarcodeScanMode barcodeScanMode, int expectedCount = 0)
  {
    // Every member of BarcodeType is searched, so a new enum member without a case in
    // DetectBarcodes reaches the default branch there.
    var searchForBarcodeTypes = Enum.GetValues(typeof(BarcodeType)).Cast<BarcodeType>().ToList();
    using (var gdPictureImaging = new GdPictureImaging())
    {
      int imageId = gdPictureImaging.CreateGdPictureImageFromFile(inputFile);
      GdPictureStatus status;
      // CreateGdPictureImageFromFile returns only an id, so the load status comes from GetStat.
      var gdPictureStatus = gdPictureImaging.GetStat();
      HandleGdPictureStatus("BarcodeDetection - DetectAllBarcodes - CreateGdPictureImageFromFile", gdPictureStatus,
        imageId, inputFile);

      var barcodeInfos = DetectBarcodes(searchForBarcodeTypes, gdPictureImaging, imageId, barcodeScanMode,
        expectedCount);

      status = gdPictureImaging.ReleaseGdPictureImage(imageId);
      HandleGdPictureStatus("BarcodeDetection - DetectAllBarcodes - ReleaseGdPictureImage", status,
        imageId);

      return barcodeInfos;
    }
  }

  /// <summary>
  /// Same search on an image the caller already holds; this overload neither releases imageId nor
  /// disposes gdPictureImaging, so both stay with the caller.
  /// </summary>
  public List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> DetectAllBarcodes(GdPictureImaging gdPictureImaging,
    int imageId,
    BarcodeScanMode barcodeScanMode, int expectedCount = 0)
  {
    var searchForBarcodeTypes = Enum.GetValues(typeof(BarcodeType)).Cast<BarcodeType>().ToList();
    return DetectBarcodes(searchForBarcodeTypes, gdPictureImaging, imageId, barcodeScanMode, expectedCount);
  }

  /// <summary>
  /// Runs one reader per requested type in list order and adds a pair only for types with at least
  /// one hit, so an empty result means nothing was found or the first reader threw. Any exception,
  /// including ArgumentOutOfRangeException for a type without a case, is logged and swallowed, and
  /// the pairs gathered before it are still returned. A type listed twice is scanned twice and
  /// gives two pairs.
  /// </summary>
  public List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> DetectBarcodes(
    List<BarcodeType> searchForBarcodeTypes, GdPictureImaging gdPictureImaging, int imageId,
    BarcodeScanMode barcodeScanMode, int expectedCount = 0)
  {
    var barcodeDictList = new List<KeyValuePair<BarcodeType, List<BarcodeInfo>>>();
    try
    {
      foreach (var barcodeType in searchForBarcodeTypes)
      {
        switch (barcodeType)
        {
          case BarcodeType.aztec:
            // GetBarcodeScanMode returns a boxed enum, and each cast here must name exactly the
            // enum type it boxes for that barcode type, otherwise unboxing throws
            // InvalidCastException.
            var lst1 = ReadBarcodesAztec(gdPictureImaging, imageId, expectedCount, barcodeType,
              (BarcodeAztecReaderScanMode)GetBarcodeScanMode(barcodeType, barcodeScanMode));

            if (lst1.Any())
              barcodeDictList.Add(new KeyValuePair<BarcodeType, List<BarcodeInfo>>(barcodeType, lst1));

            break;

          case BarcodeType.code128:
            // code128 is served by the general 1D reader, so every 1D result it returns is tagged
            // code128 whatever its actual symbology.
            var lst = ReadBarcodes1D(gdPictureImaging, imageId, expectedCount, barcodeType,
              (Barcode1DReaderScanMode)GetBarcodeScanMode(barcodeType, barcodeScanMode));

            if (lst.Any())
              barcodeDictList.Add(new KeyValuePair<BarcodeType, List<BarcodeInfo>>(barcodeType, lst));
            break;

          case BarcodeType.qr:
            var lst2 = ReadBarcodesQr(gdPictureImaging, imageId, expectedCount, barcodeType,
              (BarcodeQRReaderScanMode)GetBarcodeScanMode(barcodeType, barcodeScanMode));

            if (lst2.Any())
              barcodeDictList.Add(new KeyValuePair<BarcodeType, List<BarcodeInfo>>(barcodeType, lst2));
            break;

          case BarcodeType.MicroQR:
            var lst3 = ReadBarcodesMicroQr(gdPictureImaging, imageId, expectedCount, barcodeType,
              (BarcodeQRReaderScanMode)GetBarcodeScanMode(barcodeType, barcodeScanMode));

            if (lst3.Any())
              barcodeDictList.Add(new KeyValuePair<BarcodeType, List<BarcodeInfo>>(barcodeType, lst3));
            break;

          case BarcodeType.pdf417:
            var lst4 = ReadBarcodesPdf417(gdPictureImaging, imageId, expectedCount, barcodeType,
              (BarcodePDF417ReaderScanMode)GetBarcodeScanMode(barcodeType, barcodeScanMode));

            if (lst4.Any())
              barcodeDictList.Add(new KeyValuePair<BarcodeType, List<BarcodeInfo>>(barcodeType, lst4));
            break;

          // dataMatrix has a scan mode mapping but no reader here, so it never yields a pair.
          case BarcodeType.dataMatrix:
            break;

          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    catch (Exception e)
    {
      _log.Exception(e);
    }

    return barcodeDictList;
  }

  /// <summary>
  /// Scans for Aztec codes and turns each result into a BarcodeInfo numbered from 1. A non-OK
  /// status is logged as a warning and gives an empty list; the reader is cleared in both cases.
  /// </summary>
  private List<BarcodeInfo> ReadBarcodesAztec(GdPictureImaging gdPictureImaging, int imageId,
    int expectedCount, BarcodeType barcodeType, BarcodeAztecReaderScanMode barcodeAztecReaderScanMode)
  {
    _log.FileProcessing($"starting AZTEC-Reader with {barcodeAztecReaderScanMode} ...");
    List<BarcodeInfo> barcodeInfoList = new();

    GdPictureStatus status =
      gdPictureImaging.BarcodeAztecReaderDoScan(imageId, barcodeAztecReaderScanMode, expectedCount);
    // The shared status handler sees the status first; the local OK check below still decides
    // whether results are read.
    HandleGdPictureStatus("BarcodeDetection - BarcodeAztecReaderDoScan", status, imageId);
    if (status == GdPictureStatus.OK)
    {
      int barcodeCount = gdPictureImaging.BarcodeAztecReaderGetBarcodeCount();
      _log.Verbose($"AZTEC Barcode count: '{barcodeCount}'");

      if (barcodeCount > 0)
      {
        // Indexes run from 1 up to and including the count; with two codes found, i takes 1 and 2.
        for (int i = 1; i < gdPictureImaging.BarcodeAztecReaderGetBarcodeCount() + 1; i++)
        {
          var barcodeInfo = new BarcodeInfo
          {
            Nr = i,
            Type = barcodeType,
            Value = gdPictureImaging.BarcodeAztecReaderGetBarcodeValue(i),
            Position = GetBarcodePosition(barcodeType, gdPictureImaging, i)
          };
          barcodeInfoList.Add(barcodeInfo);
          _log.Verbose("found AZTEC Barcode: '" + barcodeInfo.Value + "'");
        }
      }
    }
    else
    {
      _log.Warn($"reading AZTEC-Barcode failed with status {status}");
    }

    _log.Verbose($"BarcodeAztecReaderClear ...");
    // Clearing runs even after a failed scan, leaving the Aztec reader empty for the next call on
    // the same imaging object.
    gdPictureImaging.BarcodeAztecReaderClear();

    return barcodeInfoList;
  }

  /// <summary>
  /// Same flow as the Aztec reader, reading values and corners from the QR reader's results.
  /// </summary>
  private List<BarcodeInfo> ReadBarcodesQr(GdPictureImaging gdPictureImaging, int imageId,
    int expectedCount, BarcodeType barcodeType, BarcodeQRReaderScanMode barcodeQrReaderScanMode)
  {
    _log.FileProcessing($"starting QR-Reader with {barcodeQrReaderScanMode} ...");
    List<BarcodeInfo> barcodeInfoList = new();

    GdPictureStatus status = gdPictureImaging.BarcodeQRReaderDoScan(imageId, barcodeQrReaderScanMode, expectedCount);
    HandleGdPictureStatus("BarcodeDetection - BarcodeQRReaderDoScan", status, imageId);
    if (status == GdPictureStatus.OK)
    {
      int barcodeCount = gdPictureImaging.BarcodeQRReaderGetBarcodeCount();
      if (barcodeCount > 0)
      {
        for (int i = 1; i < gdPictureImaging.BarcodeQRReaderGetBarcodeCount() + 1; i++)
        {
          var barcodeInfo = new BarcodeInfo
          {
            Nr = i,
            Type = barcodeType,
            Value = gdPictureImaging.BarcodeQRReaderGetBarcodeValue(i),
            Position = GetBarcodePosition(barcodeType, gdPictureImaging, i)
          };
          barcodeInfoList.Add(barcodeInfo);
          _log.Verbose("found QR Barcode: '" + barcodeInfo.Value + "'");
        }
      }
    }
    else
    {
      _log.Warn($"reading QR-Barcode failed with status {status}");
    }

    _log.Verbose($"BarcodeQRReaderClear ...");
    gdPictureImaging.BarcodeQRReaderClear();

    return barcodeInfoList;
  }

  /// <summary>
  /// Same flow using the MicroQR reader; it takes the QR scan mode enum, which GetBarcodeScanMode
  /// returns for qr and MicroQR alike.
  /// </summary>
  private List<BarcodeInfo> ReadBarcodesMicroQr(GdPictureImaging gdPictureImaging, int imageId,
    int expectedCount, BarcodeType barcodeType, BarcodeQRReaderScanMode barcodeQrReaderScanMode)
  {
    _log.FileProcessing($"starting MicroQR-Reader with {barcodeQrReaderScanMode} ...");
    List<BarcodeInfo> barcodeInfoList = new();

    GdPictureStatus status =
      gdPictureImaging.BarcodeMicroQRReaderDoScan(imageId, barcodeQrReaderScanMode, expectedCount);
    HandleGdPictureStatus("BarcodeDetection - BarcodeMicroQRReaderDoScan", status, imageId);
    if (status == GdPictureStatus.OK)
    {
      int barcodeCount = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeCount();
      if (barcodeCount > 0)
      {
        for (int i = 1; i < gdPictureImaging.BarcodeMicroQRReaderGetBarcodeCount() + 1; i++)
        {
          var barcodeInfo = new BarcodeInfo
          {
            Nr = i,
            Type = barcodeType,
            Value = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeValue(i),
            Position = GetBarcodePosition(barcodeType, gdPictureImaging, i)
          };
          barcodeInfoList.Add(barcodeInfo);
          _log.Verbose("found MicroQR Barcode: '" + barcodeInfo.Value + "'");
        }
      }
    }
    else
    {
      _log.Warn($"reading MicroQR-Barcode failed with status {status}");
    }

    _log.Verbose($"BarcodeMicroQRReaderClear ...");
    gdPictureImaging.BarcodeMicroQRReaderClear();

    return barcodeInfoList;
  }

  /// <summary>
  /// Same flow for the 1D reader. Unlike Detect1DBarcodes, no symbology flags are combined
  /// (Barcode1DReaderNone is passed) and the caller's expected count is used.
  /// </summary>
  private List<BarcodeInfo> ReadBarcodes1D(GdPictureImaging gdPictureImaging, int imageId,
    int expectedCount, BarcodeType barcodeType, Barcode1DReaderScanMode barcode1DReaderScanMode)
  {
    _log.FileProcessing($"starting Barcode1D-Reader with {barcode1DReaderScanMode} ...");
    List<BarcodeInfo> barcodeInfoList = new();

    GdPictureStatus status =
      gdPictureImaging.Barcode1DReaderDoScan(imageId, barcode1DReaderScanMode, Barcode1DReaderType.Barcode1DReaderNone, false,
        expectedCount);
    HandleGdPictureStatus("BarcodeDetection - Barcode1DReaderDoScan", status, imageId);
    if (status == GdPictureStatus.OK)
    {
      int barcodeCount = gdPictureImaging.Barcode1DReaderGetBarcodeCount();
      if (barcodeCount > 0)
      {
        for (int i = 1; i < gdPictureImaging.Barcode1DReaderGetBarcodeCount() + 1; i++)
        {
          var barcodeInfo = new BarcodeInfo
          {
            Nr = i,
            Type = barcodeType,
            Value = gdPictureImaging.Barcode1DReaderGetBarcodeValue(i),
            Position = GetBarcodePosition(barcodeType, gdPictureImaging, i)
          };
          barcodeInfoList.Add(barcodeInfo);
          _log.Verbose("found 1D Barcode: '" + barcodeInfo.Value + "'");
        }
      }
    }
    else
    {
      _log.Warn($"reading 1D-Barcode failed with status {status}");
    }

    _log.Verbose($"Barcode1DReaderClear ...");
    gdPictureImaging.Barcode1DReaderClear();

    return barcodeInfoList;
  }

  /// <summary>
  /// Same flow for PDF417, reading values and corners from the PDF417 reader's results.
  /// </summary>
  private List<BarcodeInfo> ReadBarcodesPdf417(GdPictureImaging gdPictureImaging, int imageId,
    int expectedCount, BarcodeType barcodeType, BarcodePDF417ReaderScanMode barcodePdf417ReaderScanMode)
  {
    _log.FileProcessing($"starting BarcodePDF417-Reader with {barcodePdf417ReaderScanMode} ...");
    List<BarcodeInfo> barcodeInfoList = new();

    GdPictureStatus status =
      gdPictureImaging.BarcodePDF417ReaderDoScan(imageId, barcodePdf417ReaderScanMode, expectedCount);
    HandleGdPictureStatus("BarcodeDetection - BarcodePDF417ReaderDoScan", status, imageId);
    if (status == GdPictureStatus.OK)
    {
      int barcodeCount = gdPictureImaging.BarcodePDF417ReaderGetBarcodeCount();

      if (barcodeCount > 0)
      {
        for (int i = 1; i < gdPictureImaging.BarcodePDF417ReaderGetBarcodeCount() + 1; i++)
        {
          var barcodeInfo = new BarcodeInfo
          {
            Nr = i,
            Type = barcodeType,
            Value = gdPictureImaging.BarcodePDF417ReaderGetBarcodeValue(i),
            Position = GetBarcodePosition(barcodeType, gdPictureImaging, i)
          };
          barcodeInfoList.Add(barcodeInfo);
          _log.Verbose("found PDF417 Barcode: '" + barcodeInfo.Value + "'");
        }
      }
    }
    else
    {
      _log.Warn($"reading PDF417-Barcode failed with status {status}");
    }

    _log.Verbose($"BarcodePDF417ReaderClear ...");
    gdPictureImaging.BarcodePDF417ReaderClear();

    return barcodeInfoList;
  }

  /// <summary>
  /// Copies the four corner points of result barcodeNr from the reader that matches barcodeType. It
  /// reads that reader's current results, so it gives meaningful values only between that reader's
  /// DoScan and Clear. dataMatrix and any other type return a new BarcodePosition with nothing set.
  /// </summary>
  private BarcodePosition GetBarcodePosition(BarcodeType barcodeType, GdPictureImaging gdPictureImaging,
    int barcodeNr)
  {
    BarcodePosition barcodePosition = new();
    switch (barcodeType)
    {
      case BarcodeType.aztec:
        barcodePosition.X1 = gdPictureImaging.BarcodeAztecReaderGetBarcodeX1(barcodeNr);
        barcodePosition.Y1 = gdPictureImaging.BarcodeAztecReaderGetBarcodeY1(barcodeNr);
        barcodePosition.X2 = gdPictureImaging.BarcodeAztecReaderGetBarcodeX2(barcodeNr);
        barcodePosition.Y2 = gdPictureImaging.BarcodeAztecReaderGetBarcodeY2(barcodeNr);
        barcodePosition.X3 = gdPictureImaging.BarcodeAztecReaderGetBarcodeX3(barcodeNr);
        barcodePosition.Y3 = gdPictureImaging.BarcodeAztecReaderGetBarcodeY3(barcodeNr);
        barcodePosition.X4 = gdPictureImaging.BarcodeAztecReaderGetBarcodeX4(barcodeNr);
        barcodePosition.Y4 = gdPictureImaging.BarcodeAztecReaderGetBarcodeY4(barcodeNr);
        break;

      case BarcodeType.code128:
        barcodePosition.X1 = gdPictureImaging.Barcode1DReaderGetBarcodeX1(barcodeNr);
        barcodePosition.Y1 = gdPictureImaging.Barcode1DReaderGetBarcodeY1(barcodeNr);
        barcodePosition.X2 = gdPictureImaging.Barcode1DReaderGetBarcodeX2(barcodeNr);
        barcodePosition.Y2 = gdPictureImaging.Barcode1DReaderGetBarcodeY2(barcodeNr);
        barcodePosition.X3 = gdPictureImaging.Barcode1DReaderGetBarcodeX3(barcodeNr);
        barcodePosition.Y3 = gdPictureImaging.Barcode1DReaderGetBarcodeY3(barcodeNr);
        barcodePosition.X4 = gdPictureImaging.Barcode1DReaderGetBarcodeX4(barcodeNr);
        barcodePosition.Y4 = gdPictureImaging.Barcode1DReaderGetBarcodeY4(barcodeNr);
        break;

      case BarcodeType.qr:
        barcodePosition.X1 = gdPictureImaging.BarcodeQRReaderGetBarcodeX1(barcodeNr);
        barcodePosition.Y1 = gdPictureImaging.BarcodeQRReaderGetBarcodeY1(barcodeNr);
        barcodePosition.X2 = gdPictureImaging.BarcodeQRReaderGetBarcodeX2(barcodeNr);
        barcodePosition.Y2 = gdPictureImaging.BarcodeQRReaderGetBarcodeY2(barcodeNr);
        barcodePosition.X3 = gdPictureImaging.BarcodeQRReaderGetBarcodeX3(barcodeNr);
        barcodePosition.Y3 = gdPictureImaging.BarcodeQRReaderGetBarcodeY3(barcodeNr);
        barcodePosition.X4 = gdPictureImaging.BarcodeQRReaderGetBarcodeX4(barcodeNr);
        barcodePosition.Y4 = gdPictureImaging.BarcodeQRReaderGetBarcodeY4(barcodeNr);
        break;

      case BarcodeType.MicroQR:
        barcodePosition.X1 = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeX1(barcodeNr);
        barcodePosition.Y1 = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeY1(barcodeNr);
        barcodePosition.X2 = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeX2(barcodeNr);
        barcodePosition.Y2 = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeY2(barcodeNr);
        barcodePosition.X3 = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeX3(barcodeNr);
        barcodePosition.Y3 = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeY3(barcodeNr);
        barcodePosition.X4 = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeX4(barcodeNr);
        barcodePosition.Y4 = gdPictureImaging.BarcodeMicroQRReaderGetBarcodeY4(barcodeNr);
        break;

      case BarcodeType.pdf417:
        barcodePosition.X1 = gdPictureImaging.BarcodePDF417ReaderGetBarcodeX1(barcodeNr);
        barcodePosition.Y1 = gdPictureImaging.BarcodePDF417ReaderGetBarcodeY1(barcodeNr);
        barcodePosition.X2 = gdPictureImaging.BarcodePDF417ReaderGetBarcodeX2(barcodeNr);
        barcodePosition.Y2 = gdPictureImaging.BarcodePDF417ReaderGetBarcodeY2(barcodeNr);
        barcodePosition.X3 = gdPictureImaging.BarcodePDF417ReaderGetBarcodeX3(barcodeNr);
        barcodePosition.Y3 = gdPictureImaging.BarcodePDF417ReaderGetBarcodeY3(barcodeNr);
        barcodePosition.X4 = gdPictureImaging.BarcodePDF417ReaderGetBarcodeX4(barcodeNr);
        barcodePosition.Y4 = gdPictureImaging.BarcodePDF417ReaderGetBarcodeY4(barcodeNr);
        break;
    }

    return barcodePosition;
  }

  /// <summary>
  /// Maps the shared BarcodeScanMode to the reader's own enum by member name: the value's name is
  /// parsed into the target enum, so a name present in both maps directly and a name missing from
  /// the target falls back to that reader's BestQuality. The result is boxed as object for the
  /// caller to cast; a barcode type not listed returns null.
  /// </summary>
  private object GetBarcodeScanMode(BarcodeType barcodeType, BarcodeScanMode barcodeScanMode)
  {
    switch (barcodeType)
    {
      case BarcodeType.aztec:
        // Enum.TryParse also accepts numeric text, so an undefined BarcodeScanMode value, whose
        // ToString is its number, parses to that same number in the target enum instead of falling
        // back.
        if (Enum.TryParse(barcodeScanMode.ToString(),
              out BarcodeAztecReaderScanMode barcodeAztecReaderScanMode))
          return barcodeAztecReaderScanMode;
        else return BarcodeAztecReaderScanMode.BestQuality;
      case BarcodeType.code128:
        if (Enum.TryParse(barcodeScanMode.ToString(),
              out Barcode1DReaderScanMode barcode1DReaderScanMode))
          return barcode1DReaderScanMode;
        else return Barcode1DReaderScanMode.BestQuality;

      // qr and MicroQR share one case because both readers take BarcodeQRReaderScanMode.
      case BarcodeType.qr:
      case BarcodeType.MicroQR:

        if (Enum.TryParse(barcodeScanMode.ToString(),
              out BarcodeQRReaderScanMode barcodeQrReaderScanMode))
          return barcodeQrReaderScanMode;
        else return BarcodeQRReaderScanMode.BestQuality;

      case BarcodeType.dataMatrix:
        if (Enum.TryParse(barcodeScanMode.ToString(),
              out BarcodeDataMatrixReaderScanMode barcodeDataMatrixReaderScanMode))
          return barcodeDataMatrixReaderScanMode;
        else return BarcodeDataMatrixReaderScanMode.BestQuality;

      case BarcodeType.pdf417:
        if (Enum.TryParse(barcodeScanMode.ToString(),
              out BarcodePDF417ReaderScanMode barcodePdf417ReaderScanMode))
          return barcodePdf417ReaderScanMode;
        else return BarcodePDF417ReaderScanMode.BestQuality;
    }

    return null;
  }
}
