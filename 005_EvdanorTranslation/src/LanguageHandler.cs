/*
 * Builds a new list of the two selectable languages, German then English, each pairing a display
 * name with a culture code, on every call.
 */
using Evdanor.Translation.Models;
using System.Collections.Generic;

namespace Evdanor.Translation;

public static class LanguageHandler
{
    public static List<Language> GetLanguages()
    {
        Language germanLanguage = new Language();
        germanLanguage.LanguageName = "Deutsch";
        germanLanguage.Culture = "de-DE";

        Language englishLanguage = new Language();
        englishLanguage.LanguageName = "English";
        englishLanguage.Culture = "en-GB";
        return [germanLanguage, englishLanguage];
    }
}
