/*
 * Update-check options: a start-up search flag, an interval and time spans kept as strings, the
 * last found version, a news flag and two Agb version strings.
 */
using System;

namespace Evdanor.Config.Models
{
	public class UpdateSettings
	{
		public bool SearchForUpdateOnStart { get; set; }

		public string UpdateCheckInterval { get; set; }

		public string LastSearchDateTime { get; set; }

		public string ForceUpdateDialogAfterTimespan { get; set; }

		public LastFoundVersion LastFoundVersion { get; set; }

		public string ForceUpdateAfterTimespan { get; set; }

		public bool DisplayNewsDialog { get; set; }

        /// <summary>
        /// Each default is parsed by System.Version and turned back into text, giving "1.0" and
        /// "0.1". An unparseable literal here would throw at construction.
        /// </summary>
        public string AgbVersion { get; set; } = new Version("1.0").ToString();

        public string LastAcceptedAgbVersion { get; set; } = new Version("0.1").ToString();


	}
}
