/*
 * Carries a client's hardware id, its application name and a local timestamp set at construction.
 */
using Evdanor.Models.Enums;
using System;

namespace Evdanor.License.Models
{
    public class ClientData
    {
        public string ClientHardwareId = string.Empty;
        public DateTime CurDateTime = DateTime.Now;
        public ApplicationName CurApplicationName = ApplicationName.Unknown;
    }
}
