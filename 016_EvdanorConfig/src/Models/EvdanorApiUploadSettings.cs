/*
 * Flags choose which data is uploaded. The interval and lifetimes are kept as unparsed strings
 * such as "14d" and "90d", and LastUploadDateTime is null until set.
 */
namespace Evdanor.Config.Models
{
	public class EvdanorApiUploadSettings
	{
		public bool IsActive { get; set; }

		public bool UploadLogs { get; set; }
		public bool UploadAuditLog { get; set; }
        public bool UploadConfig { get; set; } = true;
        public string UploadInterval { get; set; } = "14d";

        public string LastUploadDateTime { get; set; }

        public string ConfigFileLifetime { get; set; } = "90d";

        public string LogFileLifetime { get; set; } = "30d";

    }

}
