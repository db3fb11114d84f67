namespace Evdanor.Translation
{
    /// <summary>
    /// An indexer with optional format args, so callers can look up plain text without passing an
    /// argument array.
    /// </summary>
    public interface ILanguageSource
    {
        /// <summary>
        /// Gets a formatted string for the current locale
        /// </summary>
        /// <param name="key">Locale key</param>
        /// <param name="args">Format args</param>
        /// <returns>Formatted string</returns>
        string this[string key, params object[] args] { get; }
    }
}
