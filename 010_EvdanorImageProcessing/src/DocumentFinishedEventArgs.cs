/*
 * Event data carrying the number of a document reported as finished.
 */
namespace Evdanor.ImageProcessing;

public class DocumentFinishedEventArgs : EventArgs
{
    public long DocumentNr { get; set; }
}
