/*
 * Message-only exception; it adds nothing to System.Exception beyond its own type.
 */
using System;

namespace Evdanor.Models.Models.Api.Exceptions
{
    public class DeviceNotRegisteredException : Exception
    {
        public DeviceNotRegisteredException(string message) : base(message)
        {
        }
    }
}
