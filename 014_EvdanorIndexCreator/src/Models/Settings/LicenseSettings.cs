/*
 * Holds the stored license key, which defaults to an empty string.
 */
namespace Evdanor.IndexCreator.Models.Settings;

    public class LicenseSettings
    {
        public string LicenseKey { get; set; } = string.Empty;
    }
