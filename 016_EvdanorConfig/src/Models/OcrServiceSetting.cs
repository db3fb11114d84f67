/*
 * Settings for an OCR service run: input paths and extensions, output and temporary folders, a
 * tick value, OCR mode, timeout, trained data, languages, concurrency limits and optional backup
 * settings.
 */
using Evdanor.Models.Enums;

namespace Evdanor.Config.Models
{
    public class OcrServiceSetting
    {
        public List<string> InputPaths;
        public List<string> InputExtensions;
        public string OutputPath;
        public int Tick;
        public string TemporaryInputFolder;
        public string TemporaryOutputFolder;

        public OcrMode OcrMode { get; set; }

        /// <summary>
        /// In Milliseconds
        /// </summary>
        public int OcrTimeout { get; set; }
        public OcrTrainedData OcrTrainedData { get; set; }

        public List<OcrLanguage>? OcrLanguages { get; set; }

        public string? CharacterSet { get; set; } = "";

        /// <summary>
        /// Defaults are at most 2 concurrent files and an empty CharacterSet; OcrThreadCount starts
        /// at 0.
        /// </summary>
        public int MaxConcurrentFiles { get; set; } = 2;

        public int OcrThreadCount { get; set; }

        public BackupSettings? BackupSettings { get; set; }
    }
}
