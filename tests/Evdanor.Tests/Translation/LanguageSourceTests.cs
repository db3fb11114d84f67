/*
 * Checks that LanguageSource returns texts by key, fills placeholders from extra indexer
 * arguments, and gives the text "null" for an unknown key. A second test reads every string
 * property of the resource class by reflection and requires a value for each.
 */
using Evdanor.Translation;
using Xunit;

namespace Evdanor.Tests.Translation;

public class LanguageSourceTests
{
  [Fact]
  public void TextsAreLookedUpAndPlaceholdersFilled()
  {
    ILanguageSource source = LanguageSource.Instance;

    Assert.Equal("Mandant", LanguageSource.Instance["SBIC_PDF_ClientName"]);
    Assert.Equal("Empfohlene Größe: 1000 x 500 Pixel", source["SBIC_Settings_Logo_HintImageDimension", 1000, 500]);
    Assert.Equal("Beraternummer 4711 ist nicht lizenziert." + Environment.NewLine,
      LanguageSource.Instance["SBIC_Fetch_LicenseErrorConsultantMessage", "4711"]);
    Assert.Equal("null", LanguageSource.Instance["SBIC_NoSuchKey"]);
  }

  [Fact]
  public void EveryTextTheResourceClassReadsExists()
  {
    var resources = typeof(LanguageSource).Assembly.GetType("Evdanor.Translation.Properties.Resources");
    // Only non-public static string properties are read; a null value means no text exists behind
    // that property's key.
    var missing = resources.GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
      .Where(p => p.PropertyType == typeof(string) && p.GetValue(null) == null)
      .Select(p => p.Name);

    Assert.Empty(missing);
  }
}
