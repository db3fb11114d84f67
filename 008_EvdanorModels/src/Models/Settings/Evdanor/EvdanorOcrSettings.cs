/*
 * OcrSettings subclass adding three per-stage OCR timeouts that default to -1. Constructors mirror
 * the base ones. The copy constructor takes over the six base properties from any OcrSettings,
 * while the stage timeouts keep their -1 defaults.
 */
using System.Collections.Generic;
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.Settings.Evdanor;

public class EvdanorOcrSettings : OcrSettings
{
    
    public int OcrTimeoutBlankPageDetection { get; set; } = -1;
    public int OcrTimeoutTextAlignmentRotation { get; set; } = -1;
    public int OcrTimeoutDocumentGeneration { get; set; } = -1;

    
    public EvdanorOcrSettings()
    {
        OcrLanguages = [];
    }

    /// <summary>
    /// These constructors run the base parameterless constructor first, which already creates a
    /// list, and then assign OcrLanguages again.
    /// </summary>
    public EvdanorOcrSettings(int ocrTimeout, OcrTrainedData ocrTrainedData, OcrMode ocrMode)
    {
        OcrTimeout = ocrTimeout;
        OcrTrainedData = ocrTrainedData;
        OcrMode = ocrMode;
        OcrLanguages = [];
    }

    public EvdanorOcrSettings(int ocrTimeout, OcrTrainedData ocrTrainedData, OcrMode ocrMode, OcrLanguage ocrLanguage)
    {
        OcrTimeout = ocrTimeout;
        OcrTrainedData = ocrTrainedData;
        OcrMode = ocrMode;
        OcrLanguages = [ocrLanguage];
    }


    public EvdanorOcrSettings(int ocrTimeout, OcrTrainedData ocrTrainedData, OcrMode ocrMode, List<OcrLanguage> ocrLanguages)
    {
        OcrTimeout = ocrTimeout;
        OcrTrainedData = ocrTrainedData;
        OcrMode = ocrMode;
        // The caller's list is stored as is. Later changes to it show up here, and a null list
        // makes ToString throw.
        OcrLanguages = ocrLanguages;
    }

    /// <summary>
    /// The same OcrLanguages list instance is shared with the source object. A null ocrSettings
    /// throws NullReferenceException.
    /// </summary>
    public EvdanorOcrSettings(OcrSettings ocrSettings)
    {
        CharacterSet = ocrSettings.CharacterSet;
        OcrLanguages = ocrSettings.OcrLanguages;
        OcrMode = ocrSettings.OcrMode;
        OcrThreadCount = ocrSettings.OcrThreadCount;
        OcrTimeout = ocrSettings.OcrTimeout;
        OcrTrainedData = ocrSettings.OcrTrainedData;

    }
    
    public override string ToString()
    {
        // The thread count and the three stage timeouts are not included.
        return
            $"EvdanorOcrSettings - {nameof(CharacterSet)}: {CharacterSet}, {nameof(OcrTimeout)}: {OcrTimeout}, {nameof(OcrTrainedData)}: {OcrTrainedData}, {nameof(OcrMode)}: {OcrMode}, {nameof(OcrLanguages)}: '{string.Join(", ", OcrLanguages)}'";
    }
    
}
