/*
 * Color-blind display switch; Inactive = 0 is the default.
 */
namespace Evdanor.Models.Enums
{
    public enum ColorBlindMode
    {
        Inactive = 0,
        Active = 1
    }
}
