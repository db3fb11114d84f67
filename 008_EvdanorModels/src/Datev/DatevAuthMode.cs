/*
 * Sign-in choice stored in UoSetting; TransferDefault = 0 is the default.
 */
namespace Evdanor.Models.Datev
{
    public enum DatevAuthMode
    {
        TransferDefault = 0,
        SmartLogin = 1,
        mIDentityStick = 2,
    }
}
