/*
 * An hour, a minute and an active flag; the time values are not range-checked.
 */
namespace Evdanor.Config.Models
{
    public class KiUploadSettings
    {
        public int Hour { get; set; }

        public int Minute { get; set; }

        public bool IsActive { get; set; }
    }
}
