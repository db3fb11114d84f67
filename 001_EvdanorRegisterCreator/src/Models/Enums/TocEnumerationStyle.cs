/*
 * Numbering styles for table-of-contents entries: numbers or letters, plus an upper-case letter
 * style.
 */
namespace Evdanor.RegisterCreator.Models.Enums
{
    public enum TocEnumerationStyle
    {
        Numeric,
        Alphabetic,
        AlphabeticUpper
    }
}
