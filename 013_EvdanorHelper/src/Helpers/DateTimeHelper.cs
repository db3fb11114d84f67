/*
 * Converts between DateTime, Unix seconds and .NET ticks, and turns time differences into text.
 * UnixTimeStampToAge and UnixTimeStampToDateText take their words from a
 * DateTimeHelperTranslation, and the interface-typed overloads cast to that class and delegate.
 * ConvertToTimeSpan is static and parses short span strings such as "7d".
 */
using System;
using Evdanor.Helper.Interfaces;

namespace Evdanor.Helper.Helpers;

public class DateTimeHelper : IDateTimeHelper
  {
    #region IDateTimeHelper

    public DateTime GetLocalDateTime()
    {
        var dt = DateTime.Now;
        var zone = TimeZoneInfo.Local;
        TimeZoneInfo.ConvertTimeBySystemTimeZoneId(dt, zone.Id);
        return dt;
    }
    
    /// <summary>
    /// Example: 86400 is one day after the epoch in UTC. ToLocalTime then shifts it by the
    /// machine's offset and returns a value with Kind Local.
    /// </summary>
    public DateTime UnixTimeStampToDateTime(double unixTimeStamp)
    {
        // Unix timestamp is seconds past epoch
        DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        dateTime = dateTime.AddSeconds( unixTimeStamp ).ToLocalTime();
        return dateTime;
    }

    public ulong DateTimeToUnixTimestamp(DateTime dateTime)
    {
        // The epoch here has Kind Unspecified, and subtraction ignores Kind, so a local dateTime
        // is converted to UTC first.
        var timeSpan = ((dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime) - new DateTime(1970, 1, 1));
        // The cast drops fractional seconds, so 90.7 seconds after the epoch gives 90.
        return (ulong) timeSpan.TotalSeconds;
    }

    public string UnixTimeStampToFormattedDate(double unixTimeStamp, string format = "dd.MM.yyyy HH:mm:ss")
    {
        var dt = UnixTimeStampToDateTime(unixTimeStamp);
        return dt.ToString(format);
    }

    /// <summary>
    /// ticks are .NET ticks (100-nanosecond units counted from DateTime.MinValue), not Unix
    /// seconds. The DateTime is Unspecified and is formatted without any time-zone conversion.
    /// </summary>
    public string TicksToFormattedDate(long ticks ,string format = "dd.MM.yyyy HH:mm:ss")
    {
        var dt = new DateTime(ticks);
        return dt.ToString(format);
    }

    /// <summary>
    /// see https://codereview.stackexchange.com/questions/159050/over-engineered-time-ago-calculation
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <param name="presentTimestamp"></param>
    /// <param name="dateTimeHelperTranslation"></param>
    /// <returns></returns>
    public string UnixTimeStampToAge(ulong timeStamp, ulong presentTimestamp, DateTimeHelperTranslation dateTimeHelperTranslation)
    {
        string result;
        bool isFutureTime = false;
        // The difference is computed unsigned, so it wraps around when presentTimestamp is
        // smaller. The block below then replaces it with the reverse difference and marks the
        // result as being in the future.
        var diffTimestamp = presentTimestamp - timeStamp;

        if (presentTimestamp < timeStamp)
        {
            isFutureTime = true;
            diffTimestamp = timeStamp - presentTimestamp;
        }

        // and finally the other translations
        var oneYearInSeconds = 31536000u;
        // The derived units are a month of 2628000 s, a week of 657000 s, and a day of 93857 s
        // after integer division, so a "day" here is about 26 hours. Example: a 90000-second gap
        // is not above 93857 but is above 3600, which gives 25 hours.
        var oneMonthInSeconds = oneYearInSeconds / 12;
        var oneWeekInSeconds = oneMonthInSeconds / 4;
        var oneDayInSeconds = oneWeekInSeconds / 7;
        var oneHourInSeconds = (uint) System.TimeSpan.FromHours(1).TotalSeconds;
        var oneMinuteInSeconds = (uint) System.TimeSpan.FromMinutes(1).TotalSeconds;

        // Comparisons are strict and counts are rounded down. Exactly 3600 s is not above an hour
        // and gives "60 minutes", and 60 s or less gives Now. A count of 1 picks the singular
        // word.
        if (diffTimestamp > oneYearInSeconds)
        {
            var count = diffTimestamp / oneYearInSeconds;
            var descr = count == 1 ? dateTimeHelperTranslation.Year : dateTimeHelperTranslation.Years;
            result = $"{count} {descr}";
        }
        else if (diffTimestamp > oneMonthInSeconds)
        {
            var count = diffTimestamp / oneMonthInSeconds;
            var descr = count == 1 ? dateTimeHelperTranslation.Month : dateTimeHelperTranslation.Months;
            result = $"{count} {descr}";
        }
        else if (diffTimestamp > oneWeekInSeconds)
        {
            var count = diffTimestamp / oneWeekInSeconds;
            var descr = count == 1 ? dateTimeHelperTranslation.Week :  dateTimeHelperTranslation.Weeks;
            result = $"{count} {descr}";
        }
        else if (diffTimestamp > oneDayInSeconds)
        {
            var count = diffTimestamp / oneDayInSeconds;
            var descr = count == 1? dateTimeHelperTranslation.Day  : dateTimeHelperTranslation.Days;
            result = $"{count} {descr}";
        }
        else if (diffTimestamp > oneHourInSeconds)
        {
            var count = diffTimestamp / oneHourInSeconds;
            var descr = count == 1? dateTimeHelperTranslation.Hour  : dateTimeHelperTranslation.Hours;
            result = $"{count} {descr}";
        }
        else if (diffTimestamp > oneMinuteInSeconds)
        {
            var count = diffTimestamp / oneMinuteInSeconds;
            var descr = count == 1 ? dateTimeHelperTranslation.Minute : dateTimeHelperTranslation.Minutes;
            result = $"{count} {descr}";
        }
        else
        {
            // A null Now becomes an empty string, while the other words are used as given.
            result = dateTimeHelperTranslation.Now ?? "";
        }

        if (isFutureTime)
        {
            // Future times get a "- " prefix, e.g. "- 2 days".
            result = "- " + result;
        }

        return result;
    }

    public string UnixTimeStampToDateText(long inputDateInTicks, long relativeDateInTicks, DateTimeHelperTranslation dateTimeHelperTranslation)
    {
        string result;
        // Both arguments are .NET ticks, and diff is the relative value minus the input. Today and
        // Yesterday depend on elapsed time, not calendar date. An input 23 hours earlier gives
        // Today even across midnight, and an input later than the relative date also gives Today.
        var diff = relativeDateInTicks - inputDateInTicks;
        var oneDayInSeconds = (int)System.TimeSpan.FromDays(1).TotalSeconds;
        var twoDaysInSeconds = (int)System.TimeSpan.FromDays(2).TotalSeconds;

        var inputDate = new DateTime(inputDateInTicks);
        var relativeDate = new DateTime(relativeDateInTicks);

        // DateTime.MinValue.AddYears(1).Ticks equals 365 days of ticks, so inputs more than a year
        // older show the date only. Between two days and a year, the full date and time are shown.
        if (diff > DateTime.MinValue.AddYears(1).Ticks)
        {
            result = TicksToFormattedDate(inputDateInTicks, "dd.MM.yyyy");
        }
        else if (diff < oneDayInSeconds * System.TimeSpan.TicksPerSecond)
        {
            result = dateTimeHelperTranslation.Today + ", " + TicksToFormattedDate(inputDateInTicks, "HH:mm");
        }
        else if (diff < twoDaysInSeconds * System.TimeSpan.TicksPerSecond)
        {
            result = dateTimeHelperTranslation.Yesterday + ", " + TicksToFormattedDate(inputDateInTicks, "HH:mm");
        }
        else
        {
            result = TicksToFormattedDate(inputDateInTicks, "dd.MM.yyyy HH:mm:ss");
        }

        return result;
    }
    
    /// <summary>
    /// parses a evdanor span string to a timespan object
    /// see Evdanor.ConfigSchema.retention
    /// syntax: #digit #string e.g. 7d, 12h, 3m, 17s, 15f
    /// #digit is ONLY allowed as "side-by-side" integer number as first char
    /// #string is only allowed to one char as SECOND char
    /// (negative values (-) will be classified as positive timespans)
    /// </summary>
    /// <param name="timeSpan"></param>
    /// <returns></returns>
    public static System.TimeSpan ConvertToTimeSpan(string timeSpan)
    {
        if (!string.IsNullOrEmpty(timeSpan))
        {
            // The last character is the unit and everything before it is the number, so "12H"
            // splits into "12" and "h" and gives 12 hours. A lone unit such as "d" leaves an empty
            // number and yields zero.
            int l = timeSpan.Length - 1;
            string d = timeSpan.Substring(0, l);
            string t = timeSpan.Substring(l, 1).ToLower();
            
            if (string.IsNullOrEmpty(d))
            {
                return new System.TimeSpan(0, 0, 0);
            }

            // Numbers are parsed with the current culture, and a non-numeric part throws
            // FormatException. "z" parses a whole number of ticks, and unknown units fall back to
            // days, so "5x" gives 5 days.
            switch (t)
            {
                // Days
                case "d":
                    return System.TimeSpan.FromDays(double.Parse(d));

                // Hours
                case "h":
                    return System.TimeSpan.FromHours(double.Parse(d));

                // Minutes
                case "m":
                    return System.TimeSpan.FromMinutes(double.Parse(d));

                // Seconds
                case "s":
                    return System.TimeSpan.FromSeconds(double.Parse(d));

                // Miliseconds
                case "f":
                    return System.TimeSpan.FromMilliseconds(double.Parse(d));

                // Ticks
                case "z":
                    return System.TimeSpan.FromTicks(long.Parse(d));
                
                default:
                    return System.TimeSpan.FromDays(double.Parse(d));
            } // .. switch ..
        }
        else
        {
            return new System.TimeSpan(0, 0, 0);
        }
    }

    /// <summary>
    /// The translation must be a DateTimeHelperTranslation; any other implementation of the
    /// interface throws InvalidCastException.
    /// </summary>
    public string UnixTimeStampToAge(ulong timeStamp, ulong presentTimestamp, IDateTimeHelperTranslation dateTimeHelperTranslation)
    {
        return UnixTimeStampToAge(timeStamp, presentTimestamp, (DateTimeHelperTranslation)dateTimeHelperTranslation);
    }

    /// <summary>
    /// The same cast rule applies as in the overload above.
    /// </summary>
    public string UnixTimeStampToDateText(long inputDateInTicks, long relativeDateInTicks, IDateTimeHelperTranslation dateTimeHelperTranslation)
    {
        return UnixTimeStampToDateText(inputDateInTicks, relativeDateInTicks, (DateTimeHelperTranslation)dateTimeHelperTranslation);
    }

    #endregion .. IDateTimeHelper ..
}
