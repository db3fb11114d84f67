/*
 * Exception that carries only a message and adds no members to System.Exception.
 */
using System;

namespace Evdanor.Models.Models.Api.Exceptions
{
    public class DeviceDeactivatedException : Exception
    {
        public DeviceDeactivatedException(string message) : base(message)
        {
        }
    }
}
