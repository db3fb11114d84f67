/*
 * DATEV authentication modes; None = 0 has no Description, while the others carry DATEV_secure
 * codes as text.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums.Datev
{
    public enum DatevAuthenticationMode
    {
        None = 0,

        [Description("DATEV_secure4")]
        mIDentity = 1,

        [Description("DATEV_secure11")]
        SmartLogin = 2,

        [Description("DATEV_secure8")]
        UserAccount = 3
    }
}
