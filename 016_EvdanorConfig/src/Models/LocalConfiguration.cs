namespace Evdanor.Config.Models
{
    /// <summary>
    /// Holds per-station overrides; LocalSettings is null when no local file provides them.
    /// </summary>
    public class LocalConfiguration
    {
        public LocalSettings? LocalSettings { get; set; }
    }
}
