/*
 * Outcome of a transfer; NothingToSend = 0 is the default value.
 */
namespace Evdanor.Models.Common.Transfer
{
    public enum TransferResult
    {
        NothingToSend   = 0,
        Succeed         = 1,
        Error           = 2,
        SavedForRetry   = 3,
        TransferNotAvailable = 4
    }
}
