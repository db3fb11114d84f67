using System;
using Evdanor.Models.Models.Ki;

namespace Evdanor.Config.Models
{
    /// <summary>
    /// Model versions and tuning for the AI service; the constructor creates all model objects.
    /// </summary>
    public class KiModelVersions
    {
        /// <summary>
        /// Must not be null, because ImageModelText reads ModelVersion from it.
        /// </summary>
        public ModelData ImageModel { get; set; }
        
        /// <summary>
        /// Customer identification channel for the image model
        /// </summary>
        public string ImageModelCustomerIdent { get; set; }

        /// <summary>
        /// Must not be null, because TextModelText reads ModelVersion from it.
        /// </summary>
        public ModelData TextModel { get; set; }

        /// <summary>
        /// Customer identification channel for the text model
        /// </summary>
        public string TextModelCustomerIdent { get; set; }

        /// <summary>
        /// Returns the full image model version value as expected by the KI API.
        /// Format: "{Kundenkanal}_{Version}" when a customer identification channel is available,
        /// otherwise just "{Version}".
        /// </summary>
        public string ImageModelText =>
            !string.IsNullOrEmpty(ImageModelCustomerIdent)
                ? $"{ImageModelCustomerIdent}_{ImageModel.ModelVersion}"
                : ImageModel.ModelVersion;

        /// <summary>
        /// Returns the full text model version value as expected by the KI API.
        /// Format: "{Kundenkanal}_{Version}" when a customer identification channel is available,
        /// otherwise just "{Version}".
        /// </summary>
        public string TextModelText =>
            !string.IsNullOrEmpty(TextModelCustomerIdent)
                ? $"{TextModelCustomerIdent}_{TextModel.ModelVersion}"
                : TextModel.ModelVersion;

        public FusionModelData FusionModel { get; set; }

        [Obsolete]
        public float ImageThreshold { get; set; }
        [Obsolete]
        public float TextThreshold { get; set; }
        [Obsolete]
        public bool IgnoreBlankPages { get; set; }

        /// <summary>
        /// Defaults to 8 in the constructor.
        /// </summary>
        public int Batch { get; set; }
        public bool IncludeBlankPages { get; set; }

        [Obsolete]
        public bool IncludeBackPages { get; set; }
        public bool OnlyFrontPages { get; set; }
        
        public KiModelVersions()
        {
            Batch = 8;
            ImageModel = new ModelData("0.0.0.0", ModelType.Image) { ModelThreshold = 0.03f };
            TextModel = new ModelData("0.0.0.0", ModelType.OcrToken) { ModelThreshold = 0.137f };
            FusionModel = new FusionModelData { FusionI = 0.7f, FusionJ = 0.8f };
        }
    }
}
