/*
 * Severity levels ordered by value, from None = 0 up to Critical = 3.
 */
namespace Evdanor.Models.Enums
{
    public enum TransferVolumeThreshold
    {
        None = 0,
        Info = 1,
        Warn = 2,
        Critical = 3
    }
}
