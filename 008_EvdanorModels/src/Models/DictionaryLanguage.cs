namespace Evdanor.Models.Models
{
    /// <summary>
    /// Enum DictionaryLanguage
    /// </summary>
    /// <seealso cref="System.IFormattable" />
    /// <seealso cref="System.IConvertible" />
    /// <seealso cref="System.IComparable" />
    public enum DictionaryLanguage
    {
        /// <summary>
        /// Only German is defined.
        /// </summary>
        DEU
    }
}
