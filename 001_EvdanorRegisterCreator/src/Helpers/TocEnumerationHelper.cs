/*
 * Formats table-of-contents enumeration labels. GetSuffix picks the trailing mark, FormatRawValue
 * turns a zero-based index into a number or letters, and FormatPagePrefix joins parent and child
 * values for nested entries.
 */
using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Helpers
{
    public static class TocEnumerationHelper
    {
        /// <summary>
        /// Any suffix value not listed falls back to a period.
        /// </summary>
        public static string GetSuffix(TocEnumerationSuffix suffix)
        {
            return suffix switch
            {
                TocEnumerationSuffix.Parenthesis => ")",
                TocEnumerationSuffix.None => "",
                _ => "."
            };
        }

        public static string FormatEnumeration(TocEnumerationStyle style, int index, TocEnumerationSuffix suffix)
        {
            return FormatRawValue(style, index) + GetSuffix(suffix);
        }

        /// <summary>
        /// The index is zero-based; the numeric style adds one, so index 0 gives "1".
        /// </summary>
        public static string FormatRawValue(TocEnumerationStyle style, int index)
        {
            return style switch
            {
                TocEnumerationStyle.Alphabetic => ToAlphabetic(index, false),
                TocEnumerationStyle.AlphabeticUpper => ToAlphabetic(index, true),
                _ => (index + 1).ToString()
            };
        }

        public static string FormatPagePrefix(
            TocEnumerationStyle parentStyle,
            int parentIndex,
            TocEnumerationSuffix parentSuffix,
            TocEnumerationStyle childStyle,
            int childIndex,
            TocEnumerationSuffix childSuffix,
            bool isChild)
        {
            if (!isChild)
            {
                return FormatEnumeration(parentStyle, parentIndex, parentSuffix);
            }

            // Child prefixes ignore both suffixes: parent index 1 numeric and child index 0
            // alphabetic give "2.a".
            return FormatRawValue(parentStyle, parentIndex) + "." + FormatRawValue(childStyle, childIndex);
        }

        /// <summary>
        /// Spreadsheet-column style letters: index 0 gives "a", 25 gives "z" and 26 gives "aa".
        /// Negative indexes give an empty string.
        /// </summary>
        private static string ToAlphabetic(int index, bool upper)
        {
            var baseChar = upper ? 'A' : 'a';
            var value = index < 0 ? 0 : index + 1;
            var result = string.Empty;

            while (value > 0)
            {
                // Decrementing first leaves no zero digit. Value 27 becomes 26, emits 'a' and
                // leaves 1, which emits another 'a', giving "aa".
                value--;
                result = (char)(baseChar + (value % 26)) + result;
                value /= 26;
            }

            return result;
        }
    }
}
