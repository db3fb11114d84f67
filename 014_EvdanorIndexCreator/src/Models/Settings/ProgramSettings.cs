/*
 * Holds the program version and PDF storage location, both defaulting to empty strings.
 */
namespace Evdanor.IndexCreator.Models.Settings;

    public class ProgramSettings
    {
        public string ProgramVersion { get; set; } = string.Empty;
        public string PdfStorageLocation { get; set; } = string.Empty;
    }
