/*
 * Event data with a file's number and an optional total count.
 */
namespace Evdanor.ImageProcessing;

public class FileFinishedEventArgs : EventArgs
{
    public long FileNr { get; set; }

    public long? TotalNr { get; set; }
}
