/*
 * Scanner choice and display flags plus a list of scan sources. The list starts empty so sources
 * can be added without a null check, while ColorBalanceProfile stays null.
 */
using Evdanor.Models.Models;
using System.Collections.Generic;

namespace Evdanor.Config.Models
{
    public class ScannerSettings
    {
        public string ColorBalanceProfile { get; set; }

        public bool IsChooseScannerActive { get; set; }

        public List<ScanSource> ScanSources { get; set; } = new List<ScanSource>();

        public bool IsUiVisible { get; set; }
        public bool IsUiModal { get; set; }
        public bool IsIndicatorVisible { get; set; }
    }
}
