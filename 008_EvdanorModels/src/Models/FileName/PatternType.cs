namespace Evdanor.Models.Models.FileName
{
    /// <summary>
    /// Enum PatternType
    /// </summary>
    /// <seealso cref="System.IFormattable" />
    /// <seealso cref="System.IConvertible" />
    /// <seealso cref="System.IComparable" />
    public enum PatternType
    {
        /// <summary>
        /// Default uses the built-in file name pattern, Custom a user-defined one.
        /// </summary>
        Default,
        Custom,
        Standard = Default,
        PatternCustom = Custom,
        SAP = 2,
    }
}
