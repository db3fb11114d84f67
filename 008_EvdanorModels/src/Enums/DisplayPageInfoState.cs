/*
 * Page-info display switch; Inactive = 0 is the default value.
 */
namespace Evdanor.Models.Enums
{
    public enum DisplayPageInfoState
    {
        Inactive = 0,
        Active = 1
    }
}
