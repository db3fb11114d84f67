/*
 * Exception type that only passes its message on to the base Exception.
 */
using System;

namespace Evdanor.Datev.OnlineAPIs.Models.Exceptions
{
    public class DatevEmptyClientsListException: Exception
    {
        public DatevEmptyClientsListException(string message) : base(message)
        {
        }
    }
}
