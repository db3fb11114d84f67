/*
 * Exception that carries only a message, with no inner exception or extra data.
 */
using System;

namespace Evdanor.ApiAuthentication.Models.Exceptions;

public class DatevNotReachableException : Exception
{
    public DatevNotReachableException(string message)
    : base(message)
    {
    }
}
