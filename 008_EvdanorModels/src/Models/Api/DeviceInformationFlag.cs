/*
 * Lists device states 0 and 1, each with an uppercase Description attribute text.
 */
using System.ComponentModel;

namespace Evdanor.Models.Models.Api
{
    public enum DeviceInformationFlag
    {
        [Description("DEVICE IS NOT REGISTERED")]
        NotRegistered = 0,
        [Description("DEVICE DEACTIVATED")]
        Deactivated = 1
    }
}
