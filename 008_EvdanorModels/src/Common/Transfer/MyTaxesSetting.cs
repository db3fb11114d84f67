/*
 * Adds nothing to UoSetting; it reuses those fields under a separate type.
 */
#nullable disable

namespace Evdanor.Models.Common.Transfer
{
    public class MyTaxesSetting : UoSetting
    {
    }
}
