/*
 * Bit flags for DMS server API calls, with default sets for each server.
 */
using System;

namespace Evdanor.Models.Enums.Datev.Dms
{
    [Flags]
    public enum DmsServerApiFeatures {
        None = 0,
        GetUserInfo = 1 << 0,
        GetClients = 1 << 1,
        GetStructure = 1 << 2,
        PostDocuments = 1 << 3,

        Server1Default = GetUserInfo | GetStructure | PostDocuments,
        Server2Default = GetClients,

        /// <summary>
        /// -1 &lt;&lt; 4 clears bits 0 to 3, so its complement is 15, all four flags.
        /// </summary>
        All = ~(-1 << 4)
    }
}
