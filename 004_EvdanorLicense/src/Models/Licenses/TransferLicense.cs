/*
 * An offline license that, when constructed, adds one required check that the application is
 * EvdanorTransfer; its IsValid stays false until set.
 */
using Evdanor.License.Models.Enums;
using System;

namespace Evdanor.License.Models.Licenses
{
    public class TransferLicense : OfflineLicense
    {
        public TransferLicense()
        {
            this.Checks.Add(new LicenseCheck()
            {
                Type = ValidationCheck.ApplicationId,
                Object = Evdanor.Models.Enums.ApplicationName.EvdanorTransfer,
                Required = true
            });
        }
    }
}
