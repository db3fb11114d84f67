/*
 * Single switch for token validation; false on a bare instance, though TransferConfigSettings
 * turns it on.
 */
using System;

namespace Evdanor.Config.Models
{
    [Serializable]
    public class SecuritySettings
    {
        public bool EnableTokenValidation { get; set; }
    }
}
