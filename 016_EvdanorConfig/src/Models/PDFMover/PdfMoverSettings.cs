/*
 * Two option types. PdfMoverSetting mixes one property with public fields, and only
 * CompressionSettings gets a default instance, so the three string lists and the folder strings
 * stay null until filled and the flags start false. CompressionSettings pairs an on/off switch
 * with a PdfCompressionMode.
 */
using Evdanor.Models.Enums;
using System.Collections.Generic;

namespace Evdanor.Config.Models.PDFMover
{
    public class PdfMoverSetting
    {
        public CompressionSettings CompressionSettings { get; set; } = new CompressionSettings();

        #region public class Properties

        public List<string> NormalPaths;
        public List<string> OCRPaths;
        public List<string> BarcodeNameFilter;
        public int BarcodeMaxLength;

        public string TargetFolder;
        public string TempFolder;
        public bool SearchSubfolder;

        public int MsSearchFrequency;
        public int MaxFileSizeInBytes;

        public bool BlackList;

        public OcrMode OcrMode;

        public bool isFilterActive;
        public bool isOcrPathActive;

        public string TargetOcrFolder;

        public bool isBarcodeActive;
        public bool isRotationActive;
        public bool isOcrActive;

        #endregion

    }

    /// <summary>
    /// A new instance is disabled and holds the zero value of PdfCompressionMode.
    /// </summary>
    public class CompressionSettings
    {
        public bool IsEnabled { get; set; }
        public PdfCompressionMode PdfCompressionMode { get; set; }
    }

}
