/*
 * OCR configuration: trained data, character set, timeout, mode, languages and thread count. Each
 * constructor ensures a language list, either an empty or single-entry one or the one passed in.
 * EvdanorOcrSettings derives from it and is registered below for XML serialization.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.Settings.Evdanor;

/// <summary>
/// XmlInclude lets XmlSerializer write and read a EvdanorOcrSettings wherever an OcrSettings is
/// declared; dropping it makes serializing the subclass throw.
/// </summary>
[XmlInclude(typeof(EvdanorOcrSettings))]
public class OcrSettings
{
    public OcrTrainedData OcrTrainedData { get; set; }
    public string CharacterSet { get; set; } = "";
    /// <summary>
    /// Constructors that take a timeout overwrite this 5000 default.
    /// </summary>
    public int OcrTimeout { get; set; } = 5000;
    public OcrMode OcrMode { get; set; } = OcrMode.FavorAccuracy;
    public List<OcrLanguage> OcrLanguages { get; set; }
    /// <summary>
    /// No constructor sets this, so it stays 0 unless assigned.
    /// </summary>
    public int OcrThreadCount { get; set; }

    public OcrSettings()
    {
        OcrLanguages = [];
    }

    public OcrSettings(int ocrTimeout, OcrTrainedData ocrTrainedData, OcrMode ocrMode)
    {
        OcrTimeout = ocrTimeout;
        OcrTrainedData = ocrTrainedData;
        OcrMode = ocrMode;
        OcrLanguages = [];
    }

    public OcrSettings(int ocrTimeout, OcrTrainedData ocrTrainedData, OcrMode ocrMode, OcrLanguage ocrLanguage)
    {
        OcrTimeout = ocrTimeout;
        OcrTrainedData = ocrTrainedData;
        OcrMode = ocrMode;
        OcrLanguages = [ocrLanguage];
    }


    public OcrSettings(int ocrTimeout, OcrTrainedData ocrTrainedData, OcrMode ocrMode, List<OcrLanguage> ocrLanguages)
    {
        OcrTimeout = ocrTimeout;
        OcrTrainedData = ocrTrainedData;
        OcrMode = ocrMode;
        // The caller's list is stored by reference, and null is accepted, which makes ToString
        // throw.
        OcrLanguages = ocrLanguages;
    }

    public override string ToString()
    {
        // string.Join prints each OcrLanguage enum value by name, separated by ", ".
        return
            $"OcrSettings - {nameof(CharacterSet)}: {CharacterSet}, {nameof(OcrTimeout)}: {OcrTimeout}, {nameof(OcrTrainedData)}: {OcrTrainedData}, {nameof(OcrMode)}: {OcrMode}, {nameof(OcrLanguages)}: '{string.Join(", ", OcrLanguages)}'";
    }
}
