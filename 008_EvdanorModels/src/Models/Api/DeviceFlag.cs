/*
 * Holds an identified set of device states: registered, deactivated, and created by a partner
 * admin.
 */
namespace Evdanor.Models.Models.Api
{
    public class DeviceFlag
    {
        public int DeviceFlagId { get; set; }

        public bool IsRegistered { get; set; }

        public bool IsDeactivated { get; set; }

        public bool IsPartnerAdminCreated { get; set; }
    }
}
