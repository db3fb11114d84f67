/*
 * Registration state flags for a device, keyed by DeviceFlagId. All booleans start false, and
 * ToString prints all four values.
 */
namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class DeviceFlagsDto
    {
        public int DeviceFlagId { get; set; }

        public bool IsRegistered { get; set; }

        public bool IsDeactivated { get; set; }

        public bool IsPartnerAdminCreated { get; set; }

        public override string ToString()
        {
            return $"DeviceFlagsDto - DeviceFlagId: {DeviceFlagId}, IsRegistered: {IsRegistered}, IsDeactivated: {IsDeactivated}, IsPartnerAdminCreated: {IsPartnerAdminCreated}";
        }
    }
}
