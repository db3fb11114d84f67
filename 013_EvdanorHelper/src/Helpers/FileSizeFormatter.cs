/*
 * Formats a byte count as a number with three decimals and a binary unit suffix from B upward.
 */
using System;

namespace Evdanor.Helper.Helpers;

public static class FileSizeFormatter
{
    // Load all suffixes in an array
    private static readonly string[] suffixes =
        { "B", "KB", "MB", "GB", "TB", "PB" };

    public static string FormatSize(long bytes)
    {
        if (bytes == 0)
        {
            return "0 " + suffixes[0];
        }

        int counter = 0;
        decimal number = bytes;
        // Rounding lets 600 bytes, whose quotient 0.586 rounds to 1, show as 0.586 KB.
        while (Math.Round(number / 1024) >= 1)
        {
            number = number / 1024;
            counter++;
        }

        return $"{number:n3} {suffixes[counter]}";
    }
}
