/*
 * A single auto-update flag, false unless set.
 */
namespace Evdanor.Config.Models
{
	public class RaUpdateSettings
	{
		public bool AutoUpdateRaInstallation { get; set; }
	}
}
