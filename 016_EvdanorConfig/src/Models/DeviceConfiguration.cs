/*
 * Describes an automatic shutdown with an enable flag and a time of day. The time is kept as text
 * and defaults to "19:00" when the parameterless constructor is used.
 */
namespace Evdanor.Config.Models
{
    public class DeviceConfiguration
    {
        /// <summary>
        /// Not initialized here, so it is null until a caller assigns it.
        /// </summary>
        public AutoShutdown AutoShutdown { get; set; }
    }

    public class AutoShutdown
    {
        public bool IsEnabled { get; set; }
        public string ShutdownDateTime { get; set; } = "19:00";

        public AutoShutdown() { }

        public AutoShutdown(bool isEnabled, string shutdownDateTime)
        {
            IsEnabled = isEnabled;
            ShutdownDateTime = shutdownDateTime;
        }
    }
}
