namespace Evdanor.Models.Models
{
    /// <summary>
    ///     Enum ScanSourceType
    /// </summary>
    public enum ScanSourceApiType
    {
        /// <summary>
        /// The unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// The s2 n
        /// </summary>
        S2N
    }
}
