/*
 * On/off state; an unset value reads as Inactive = 0.
 */
namespace Evdanor.Models.Enums
{
    public enum BlendThirdState
    {
        Inactive = 0,
        Active = 1
    }
}
