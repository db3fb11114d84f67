/*
 * Holds system facts as strings plus InstalledMemory as an unsigned long; the class has no logic
 * that fills them.
 */
namespace Evdanor.Config.Models
{
    public class SystemInfo
    {
        #region public class Properties

        public string TpmVersion { get; set; }

        public string TpmFirmwareVersion { get; set; }

        public string OsVersion { get; set; }

        public string BootUpState { get; set; }

        public string OS { get; set; }
        public ulong InstalledMemory { get; set; }

        #endregion

    }
}
