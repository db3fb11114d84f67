/*
 * Holds the activation key, which the constructor sets to an empty string instead of null.
 */
using System;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Models
{
    [Serializable]
    public class LicenseSettings
    {
        public LicenseSettings()
        {
            ActivationKey = string.Empty;
        }

        public string ActivationKey { get; set; }
    }
}
