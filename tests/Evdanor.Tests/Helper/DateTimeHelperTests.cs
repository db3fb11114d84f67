/*
 * Checks the conversion of DateTime to Unix seconds and the relative-age text built from two
 * timestamps. It uses German unit words in singular and plural, plus the parameterless translation
 * for English.
 */
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Xunit;

namespace Evdanor.Tests.Helper;

public class DateTimeHelperTests
{
  [Fact]
  public void TimeSinceTextsUseTheTranslatedUnits()
  {
    IDateTimeHelper dateTimeHelper = new DateTimeHelper();
    var german = new DateTimeHelperTranslation("Jahr", "Monat", "Woche", "Tag", "Stunde", "Minute", "Sekunde",
      "Jahre", "Monate", "Wochen", "Tage", "Stunden", "Minuten", "Sekunden", "jetzt", "gestern", "heute");
    var fetched = new DateTime(2024, 3, 1, 12, 0, 0);
    ulong fetchedAt = dateTimeHelper.DateTimeToUnixTimestamp(fetched);

    // 86400 is one day after the epoch, which pins DateTimeToUnixTimestamp to seconds since the
    // start of 1970.
    Assert.Equal(86400ul, dateTimeHelper.DateTimeToUnixTimestamp(new DateTime(1970, 1, 2)));
    string Age(TimeSpan since) => dateTimeHelper.UnixTimeStampToAge(fetchedAt, dateTimeHelper.DateTimeToUnixTimestamp(fetched + since), german);
    Assert.Equal("jetzt", Age(TimeSpan.FromSeconds(30)));
    // 90 seconds prints "1 Minute": whole units are counted, and one unit takes the singular word.
    Assert.Equal("1 Minute", Age(TimeSpan.FromSeconds(90)));
    Assert.Equal("3 Stunden", Age(TimeSpan.FromHours(3)));
    Assert.Equal("2 Tage", Age(TimeSpan.FromDays(3)));
    Assert.Equal("1 Jahr", Age(TimeSpan.FromDays(400)));
    // A second timestamp earlier than the first yields the text with a leading "- ".
    Assert.Equal("- 2 Stunden", Age(TimeSpan.FromHours(-2)));
    // The parameterless translation gives English units. 3601 seconds is one hour and one second,
    // printed in the singular.
    Assert.Equal("1 hour", new DateTimeHelper().UnixTimeStampToAge(0, 3601, new DateTimeHelperTranslation()));
  }
}
