/*
 * Collects settings for the AI service: its address, component versions, training-data and output
 * switches, separation thresholds, model type, OCR settings, model versions and update switches.
 * The constructor creates the nested OcrSettings, KiModelVersions and KiUpdateSettings objects, so
 * none is null on a new instance. Most version strings start empty, while ConfigSettingsVersion
 * stays null. ServiceUrl defaults to a local port.
 */
using System;
using Evdanor.Models.Enums.Osiris;
using Evdanor.Models.Models.Settings.Evdanor;

namespace Evdanor.Config.Models
{
	public class KiSettings
	{
        public string ServiceUrl { get; set; }

        [Obsolete]
        public string OsirisVersion { get; set; } = string.Empty;
        public string PredictServiceVersion { get; set; } = string.Empty;
        public string FastTextVersion { get; set; } = string.Empty;
        public string EnvVersion { get; set; } = string.Empty;
        public string VcRedistVersion { get; set; } = string.Empty;
        public string ConfigSettingsVersion { get; set; }
        public bool EnableTrainDataCollection { get; set; }
        public bool EnableTrainDataUpload { get; set; }
        public bool CreateOcr { get; set; }
        public bool CreateThumbnails { get; set; }
        public bool RemoveBarcodesFromThumbnails { get; set; }
        public bool CreateHcPdfs { get; set; }
        public double SeparationThresholdHigh { get; set; }
        public double SeparationThresholdMedium { get; set; }
        public double SeparationThresholdLow { get; set; }
		public double SeparationFusionThresholdHigh { get; set; }
		public double SeparationFusionThresholdMedium { get; set; }
		public KiModelType KiModelType { get; set; }
        public OcrSettings OcrSettings { get; set; }
        public bool PageKasseSeparation { get; set; }

        public KiModelVersions ModelVersions { get; set; }
        public KiUpdateSettings KiUpdateSettings { get; set; }

        public KiSettings()
        {
            ServiceUrl = "http://localhost:8080";
            // The defaults run in descending order, 80, 50 and 30, and the fusion pair is 67 and
            // 33. The setters accept any value and keep no ordering between them.
            SeparationThresholdHigh = 80;
            SeparationThresholdMedium = 50;
            SeparationThresholdLow = 30;
            SeparationFusionThresholdHigh = 67;
            SeparationFusionThresholdMedium = 33;
            KiModelType = KiModelType.Document;
            OcrSettings = new OcrSettings();
            ModelVersions = new KiModelVersions();
            KiUpdateSettings = new KiUpdateSettings();
        }
    }
}
