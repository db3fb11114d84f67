/*
 * An installation path and three component version strings, each null until set.
 */
namespace Evdanor.Config.Models
{
	public class RaInstallationSettings
	{
		public string InstallationPath { get; set; }

		public string ServerVersion { get; set; }
		public string ModelVersion { get; set; }
		public string VenvVersion { get; set; }
	}
}
