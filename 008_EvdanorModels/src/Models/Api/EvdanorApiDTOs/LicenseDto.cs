/*
 * License data for one hardware id. ExpirationDate is not nullable, so an unset date is
 * DateTime.MinValue. LockItems has no initializer and stays null until assigned. ToString omits
 * LicenseDescription and LockItems.
 */
using System;
using System.Collections.Generic;

namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class LicenseDto
    {
        public string HardwareId { get; set; }

        public DateTime ExpirationDate { get; set; }

        public string FeaturesCode { get; set; }

        public string Serial { get; set; }

        public string ActivationCode { get; set; }

        public string CustomerName { get; set; }

        public string LicenseDescription { get; set; }

        public List<string> LockItems { get; set; }

        public string LicenseKey { get; set; }

        public string Application { get; set; }

        public override string ToString()
        {
            // ExpirationDate is formatted with the current culture's default date and time
            // pattern.
            return $"LicenseDto - HardwareId: '{HardwareId}', ExpirationDate: '{ExpirationDate}', FeaturesCode: '{FeaturesCode}', Serial: '{Serial}', ActivationCode: '{ActivationCode}', CustomerName: '{CustomerName}', LicenseKey: '{LicenseKey}', Application: '{Application}'";
        }
    }
}
