/*
 * DATEV UO target settings, also the base of MyTaxesSetting.
 */
using System;
using Evdanor.Models.Datev;

namespace Evdanor.Models.Common.Transfer
{
    public class UoSetting : TargetPath
    {
        public string Path { get; set; }

        public DatevAuthMode DatevAuthMode { get; set; }

        public string Profile { get; set; }

        /// <summary>
        /// Obsolete, so any use raises a compiler warning.
        /// </summary>
        [Obsolete]
        public bool SearchEnabled { get; set; }
    }
}
