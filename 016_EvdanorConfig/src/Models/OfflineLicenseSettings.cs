/*
 * Stores a cached token and a clock floor, both as unparsed strings.
 */
namespace Evdanor.Config.Models
{
	public class OfflineLicenseSettings
	{
		public string CachedToken { get; set; }

		public string MonotonicClockFloor { get; set; }
	}
}
