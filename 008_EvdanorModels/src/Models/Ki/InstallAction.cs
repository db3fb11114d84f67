namespace Evdanor.Models.Models.Ki
{
    /// <summary>
    /// Enum InstallAction
    /// </summary>
    /// <seealso cref="System.IFormattable" />
    /// <seealso cref="System.IConvertible" />
    /// <seealso cref="System.IComparable" />
    public enum InstallAction
    {
        /// <summary>
        /// Whether a downloaded installer is run or unpacked.
        /// </summary>
        Execute,
        Unzip,
    }
}
