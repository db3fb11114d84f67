namespace Evdanor.Translation.Models
{
    /// <summary>
    /// Pairs a user-facing name with a culture code; both properties are settable and may be null,
    /// since no default is assigned.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Gets or sets a value indicating the language name
        /// </summary>
        public string LanguageName { get; set; }

        /// <summary>
        /// Gets or sets culture property
        /// </summary>
        public string Culture { get; set; }
    }
}
