/*
 * Describes one scanned page: its position, side and file location, its blank and rescan flags,
 * output intent, classification, blank-page score, KI results and OCR text.
 */
using System;
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.ImageProcessing;

namespace Evdanor.Models.Interfaces.Page
{
    public interface IPage
    {

        #region Properties

        int Index { get; set; }

        int Number { get; set; }
        PageSide PageSide { get; set; }

        Uri Location { get; set; }

        bool IsBlankOrDeleted { get; set; }
        bool IsRescanned { get; set; }
        GdPictureOutputIntent OutputIntent { get; set; }

        ClassificationThreshold Classification { get; set; }

        float BlankPageValue { get; set; }
        string KiClassificationTypeValue { get; set; }

        /// <summary>
        /// The KI probability is a double, while the blank-page and predict values are floats.
        /// </summary>
        double KiClassificationProbabilityValue { get; set; }

        float KiPredictValue { get; set; }

        string PageOcrText { get; set; }
        #endregion
    }
}
