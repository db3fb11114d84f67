/*
 * Holds the words DateTimeHelper puts into age and date texts. The parameterless constructor fills
 * in English defaults. The other constructor takes all seventeen words: the singular forms first,
 * then the plurals, then Now, Yesterday and Today. Every property stays settable afterwards.
 */
using Evdanor.Helper.Interfaces;

namespace Evdanor.Helper.Helpers;

public class DateTimeHelperTranslation: IDateTimeHelperTranslation
  {
      /// <summary>
      /// UnixTimeStampToAge uses the singular word when the count is 1 and the plural otherwise,
      /// e.g. "1 day" but "3 days".
      /// </summary>
      public DateTimeHelperTranslation()
      {
          Year = "year";
          Month  = "month";
          Week  = "week";
          Day  = "day";
          Hour  = "hour";
          Minute  = "minute";
          Second  = "second";
          
          Years = "years";
          Months = "months";
          Weeks = "weeks";
          Days = "days";
          Hours = "hours";
          Minutes = "minutes";
          Seconds = "seconds";
          
          Now = "now";
          
          Yesterday = "yesterday";
          Today = "today";
      }

      /// <summary>
      /// Arguments are assigned as given. A null Now is later shown as an empty string, while a
      /// null unit word leaves only the number and a trailing space.
      /// </summary>
      public DateTimeHelperTranslation(string year, string month, string week, string day, string hour, string minute, string second, string years, string months, string weeks, string days, string hours, string minutes, string seconds, string now, string yesterday, string today)
      {
          Year = year;
          Month = month;
          Week = week;
          Day = day;
          Hour = hour;
          Minute = minute;
          Second = second;
          Years = years;
          Months = months;
          Weeks = weeks;
          Days = days;
          Hours = hours;
          Minutes = minutes;
          Seconds = seconds;
          Now = now;
          Yesterday = yesterday;
          Today = today;
      }

      #region IDateTimeHelperTranslation

      public string Year { get; set; }
        public string Month { get; set; }
        public string Week { get; set; }
        public string Day { get; set; }
        public string Hour { get; set; }
        public string Minute { get; set; }
        public string Second { get; set; }
        
        public string Years { get; set; }
        public string Months { get; set; }
        public string Weeks { get; set; }
        public string Days { get; set; }
        public string Hours { get; set; }
        public string Minutes { get; set; }
        public string Seconds { get; set; }
        
        /// <summary>
        /// Returned by UnixTimeStampToAge when the gap is 60 seconds or less.
        /// </summary>
        public string Now { get; set; }
        
        /// <summary>
        /// Used by UnixTimeStampToDateText as prefixes for gaps under one day and under two days,
        /// followed by ", HH:mm".
        /// </summary>
        public string Yesterday { get; set; }
        public string Today { get; set; }

        #endregion .. IDateTimeHelperTranslation ..
    }
