namespace Evdanor.Models.Models.FileName
{
    /// <summary>
    /// Enum FilenameElementValueType
    /// </summary>
    /// <seealso cref="System.IFormattable" />
    /// <seealso cref="System.IConvertible" />
    /// <seealso cref="System.IComparable" />
    public enum FilenameElementValueType
    {
        /// <summary>
        /// Kind of input for one file name element, which decides how its value is entered.
        /// </summary>
        Text,
        Number,
        File,
        ComboBox,
        List
    }
}
