/*
 * Contract for trying to set a date and time, returning whether it worked.
 */
using System;

namespace Evdanor.Helper.Interfaces
{
    public interface IDateTimeSetter
    {
        bool TrySetDateTime(DateTime dateTime);
    }
}
