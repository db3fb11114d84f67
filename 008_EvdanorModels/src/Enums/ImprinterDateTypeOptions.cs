/*
 * Day, month and year order for the imprinter date; DMY = 0 is the default.
 */
namespace Evdanor.Models.Enums
{
    public enum ImprinterDateTypeOptions
    {
        DMY = 0,
        MDY = 1,
        YMD = 2
    }
}
