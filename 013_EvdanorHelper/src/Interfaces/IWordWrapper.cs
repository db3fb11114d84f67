/*
 * Wraps text to a width and computes line break positions.
 */
namespace Evdanor.Helper.Interfaces
{
    public interface IWordWrapper
    {
        string WordWrap(string text, int width);
        int BreakLine(string text, int pos, int max);
    }
}
