/*
 * Contract for converting a DateTime to a Unix timestamp and describing a timestamp's age as text.
 */
using System;

namespace Evdanor.Helper.Interfaces
{
    public interface IDateTimeHelper
    {
        ulong DateTimeToUnixTimestamp(DateTime dateTime);
        string UnixTimeStampToAge(ulong timeStamp, ulong presentTimestamp, IDateTimeHelperTranslation dateTimeHelperTranslation);
    }
}
