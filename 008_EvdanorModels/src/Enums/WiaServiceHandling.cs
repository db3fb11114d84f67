/*
 * WIA service handling choice; AutoDisable = 0 is the default.
 */
namespace Evdanor.Models.Enums
{
    public enum WiaServiceHandling
    {
        AutoDisable = 0,
        NeverDisable = 1
    }
}
