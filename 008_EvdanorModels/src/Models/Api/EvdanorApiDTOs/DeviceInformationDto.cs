/*
 * Aggregates what is known about one device: identity, license fields, customer and partner
 * references, and nested flag, license, partner and remote control objects. The nested objects and
 * the list start as empty instances. Callers can therefore read values such as
 * DeviceFlags.IsRegistered without a null check unless something assigns null.
 */
using System;
using System.Collections.Generic;

namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class DeviceInformationDto
    {
        public string HardwareId { get; set; }

        public string Serial { get; set; }

        public DateTime? Expires { get; set; }

        public string ActivationCode { get; set; }

        public string Features { get; set; }

        public string Contractor { get; set; }

        public string Location { get; set; }

        public string AdditionalInformation { get; set; }

        public bool IsDeleted { get; set; }

        public string CreatedBy { get; set; }

        public string CurrentVersion { get; set; }

        public string GroupMembership { get; set; }

        public int? CustomerId { get; set; }

        public string CustomerName { get; set; }

        public string Partner { get; set; }

        /// <summary>
        /// Unlike the nullable CustomerId, a missing partner id reads as 0.
        /// </summary>
        public int PartnerId { get; set; }

        /// <summary>
        /// Read-only alias that returns Partner; it has no setter of its own.
        /// </summary>
        public string PartnerName => Partner;

        public string Newsletter { get; set; }

        public bool NewsletterRequestRejected { get; set; }

        public string UniqueDeviceId { get; set; }

        public string OfflineLicenseToken { get; set; }

        public DeviceFlagsDto DeviceFlags { get; set; } = new DeviceFlagsDto();

        public LicenseDto License { get; set; } = new LicenseDto();

        public PartnerDto PartnerInformation { get; set; } = new PartnerDto();

        public List<RemoteControlClientDto> RemoteControlClients { get; set; } = new List<RemoteControlClientDto>();

        /// <summary>
        /// Prints only three identifying fields.
        /// </summary>
        public override string ToString()
        {
            return $"DeviceInformationDto - HardwareId: '{HardwareId}', Serial: '{Serial}', GroupMembership: '{GroupMembership}'";
        }
    }
}
