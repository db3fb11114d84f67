namespace Evdanor.Models.Models
{
    /// <summary>
    /// Represents the reason for initiating or continuing a scan session.
    /// </summary>
    public enum ScanSessionReason
    {
        /// <summary>
        /// Mode where a new scan session is the single source for document output files
        /// </summary>
        Initial,
        /// <summary>
        /// Mode where a new scan session is used to complete a previous scan session
        /// </summary>
        Continue,
        /// <summary>
        /// Mode where a new scan session tries to replace one or multiple pages of a previous scan session
        /// </summary>
        Rescan
    }
}
