/*
 * Backup switch, target folder and interval in days; all start unset (false, null, 0).
 */
namespace Evdanor.Config.Models
{
    public class BackupSettings
    {
        public bool IsActive { get; set; }

        public string? BackupFolder { get; set; }

        public int BackupFrequencyInDays { get; set; }
    }
}
