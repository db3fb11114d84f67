/*
 * Processing options: a hole-detection flag and imprinter settings, which the constructor creates
 * so they are not null.
 */
using Evdanor.Models.Models;

namespace Evdanor.Config.Models
{
    public class ProcessingSettings
    {
        public bool PunchHoleDetectionOptimized { get; set; }

        public ImprinterSettings ImprinterSettings { get; set; }
        

        public ProcessingSettings()
        {
            ImprinterSettings = new ImprinterSettings();
        }
    }
}
