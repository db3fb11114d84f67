using System;
using System.Linq;
using System.Text;
using Evdanor.Helper.Interfaces;

namespace Evdanor.Helper.Helpers;

/// <summary>
/// Word Wrapper
/// </summary>
public class WordWrapper : IWordWrapper
{
    public string WordWrap(string text, int width)
    {
        int pos, next;
        var sb = new StringBuilder();

        // Lucidity check
        if (width < 1)
            return text;

        // Parse each line of text
        for (pos = 0; pos < text.Length; pos = next)
        {
            // Find end of line
            var eol = text.IndexOf(Environment.NewLine, pos, StringComparison.Ordinal);
            if (eol == -1)
            {
                // The last line has no terminator, so eol and next both point at the end of the
                // text.
                next = eol = text.Length;
            }
            else
            {
                next = eol + Environment.NewLine.Length;
            }

            // Copy this line of text, breaking into smaller lines as needed
            if (eol <= pos)
            {
                sb.Append(Environment.NewLine);
                continue;
            }
            do
            {
                var len = eol - pos;
                if (len > width)
                    len = BreakLine(text, pos, width);

                sb.Append(text, pos, len);

                // Adds a newline unless this piece reaches the end of the input text.
                if (pos + len < text.Length) sb.Append(Environment.NewLine);

                // Trim whitespace following break
                pos += len;
                // Whitespace at a break point is dropped so continuation lines do not start with
                // spaces.
                while (pos < eol && char.IsWhiteSpace(text[pos]))
                    pos++;
            } while (eol > pos);
        }

        return sb.ToString();
    } // WordWrap()


    /// <summary>
    /// Locates position to break the given line so as to avoid
    /// breaking words.
    /// </summary>
    /// <param name="text">String that contains line of text</param>
    /// <param name="pos">Index where line of text starts</param>
    /// <param name="max">Maximum line length</param>
    /// <returns>The modified line length</returns>
    public int BreakLine(string text, int pos, int max)
    {
        // Find last whitespace in line
        var i = max;
        // Starts at text[pos + max], one past the allowed length, so a space right after a
        // full-width word counts as a break; the caller only calls this when more than max
        // characters remain, so the index stays in range.
        while (i >= 0 && !char.IsWhiteSpace(text[pos + i]))
            i--;
        // With no whitespace the word is split hard at max, e.g. a 12-letter word at width 5
        // becomes 5 + 5 + 2.
        if (i < 0)
            return max; // No whitespace found; break at maximum length
        // Find start of whitespace
        while (i >= 0 && char.IsWhiteSpace(text[pos + i]))
            i--;
        // Return length of text before whitespace
        return i + 1;
    } // BreakLine()
}
