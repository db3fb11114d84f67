/*
 * What follows each table-of-contents number: a dot, a parenthesis, or nothing.
 */
namespace Evdanor.RegisterCreator.Models.Enums
{
    public enum TocEnumerationSuffix
    {
        Dot,
        Parenthesis,
        None
    }
}
