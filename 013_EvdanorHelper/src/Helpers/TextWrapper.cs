/*
 * Inserts or removes a hyphen after a known prefix at the start of a word, taking the prefixes
 * from the names of the private enum.
 */
using System;

namespace Evdanor.Helper.Helpers
{
    public static class TextWrapper
    {
        private enum WordsToWrap { Rechnungs, Lohn };


        /// <summary>
        /// Example: "Lohnsteuer" becomes "Lohn-steuer". A word equal to a prefix, or starting with
        /// no prefix, is unchanged, and the first matching prefix in enum order wins; word must not
        /// be null.
        /// </summary>
        public static string WordWrapper(string word)
        {
            string wrappedWord = word;

            foreach (object enumValue in Enum.GetValues(typeof(WordsToWrap)))
            {
                if (word.StartsWith(enumValue.ToString()))
                {
                    string suffix = word.Substring(enumValue.ToString().Length);

                    if (suffix.Length > 0)
                    {
                        wrappedWord = enumValue + "-" + suffix;
                        break;
                    }
                }
            }

            return wrappedWord;
        }


        /// <summary>
        /// Undoes WordWrapper: "Lohn-steuer" becomes "Lohnsteuer", while "Lohnsteuer" is returned
        /// unchanged because no hyphen follows the prefix.
        /// </summary>
        public static string WordDeWrapper(string word)
        {
            string dewWrappedWord = word;

            foreach (object enumValue in Enum.GetValues(typeof(WordsToWrap)))
            {
                if (word.StartsWith(enumValue.ToString()))
                {
                    string suffix = word.Substring(enumValue.ToString().Length);

                    if (suffix.Length > 0 && suffix.StartsWith("-"))
                    {
                        dewWrappedWord = enumValue + suffix.Substring(1);
                        break;
                    }
                }
            }

            return dewWrappedWord;
        }
    }
}
