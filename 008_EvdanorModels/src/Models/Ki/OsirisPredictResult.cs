/*
 * Result of classifying one OsirisInputPage. It holds nullable image, text and combined
 * probabilities, the prediction, a percent value, the threshold used and whether the page
 * separates documents.
 */
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.Ki
{
    public class OsirisPredictResult
    {
        public OsirisInputPage OsirisInputPage { get; set; }

        /// <summary>
        /// Nullable probabilities stay null until a value is assigned, and that null is
        /// distinguishable from 0.
        /// </summary>
        public float? ImageProbability { get; set; }

        public float? TextProbability { get; set; }

        public float? ImageTextProbability { get; set; }

        public float? Prediction { get; set; }

        public double PredictionPercent { get; set; }

        public ClassificationThreshold ClassificationThreshold { get; set; }

        public bool IsSeparationPage { get; set; }

        public override string ToString()
        {
            // OsirisInputPage and IsSeparationPage are left out of this text.
            return
                $"OsirisPredictResult - {nameof(ImageProbability)}: {ImageProbability}, {nameof(TextProbability)}: {TextProbability}, {nameof(ImageTextProbability)}: {ImageTextProbability}, {nameof(Prediction)}: {Prediction}, {nameof(PredictionPercent)}: {PredictionPercent}, {nameof(ClassificationThreshold)}: {ClassificationThreshold}";
        }
    }
}
