/*
 * Defaults to a local service on port 5555 and creates both nested settings objects, so neither is
 * null on a new instance.
 */
namespace Evdanor.Config.Models
{
    public class RaSettings
    {
        public string ServiceUrl { get; set; }
        public RaInstallationSettings RaInstallationSettings { get; set; }
        public RaUpdateSettings RaUpdateSettings { get; set; }

        public RaSettings()
        {
            ServiceUrl = "http://localhost:5555";
            RaInstallationSettings = new RaInstallationSettings();
            RaUpdateSettings = new RaUpdateSettings();
        }
    }
}
