/*
 * Declares managed counterparts of Windows Restart Manager types for interop: shutdown option
 * flags, a structure identifying one process, and the signature of a progress callback.
 */
using System;
using System.Runtime.InteropServices;

namespace Evdanor.Helper.Windows.Helpers
{
    /// <summary>
    /// Umschreibung von Rstrtmgr.dll
    /// </summary>
    [Flags]
    internal enum RM_SHUTDOWN_TYPE : uint
    {
        /// <summary>
        /// https://learn.microsoft.com/en-us/windows/win32/api/restartmanager/ne-restartmanager-rm_shutdown_type
        /// </summary>
        RmForceShutdown = 0x1,

        /// <summary>
        /// https://learn.microsoft.com/en-us/windows/win32/api/restartmanager/ne-restartmanager-rm_shutdown_type
        /// </summary>
        RmShutdownOnlyRegistered = 0x10,
    }

    /// <summary>
    /// Umschreibung von Rstrtmgr.dll
    /// </summary>
    internal struct RM_UNIQUE_PROCESS
    {
        /// <summary>
        /// Process IDs can be reused, so the Restart Manager pairs the ID with the process start
        /// time to tell processes apart.
        /// </summary>
        public int dwProcessId;
        public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
    }

    /// <summary>
    /// The callback receives how far an operation has got, as a percentage.
    /// </summary>
    internal delegate void RM_WRITE_STATUS_CALLBACK(uint nPercentComplete);
}
