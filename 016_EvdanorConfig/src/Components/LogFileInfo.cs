/*
 * Describes one log file by path, name, size, creation time and sequence number; ToString renders
 * e.g. "a.log - 2048 bytes - Seq: 3".
 */
namespace Evdanor.Config.Components
{
    public class LogFileInfo
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public long Size { get; set; }
        public DateTime CreationTime { get; set; }
        public int SequenceNumber { get; set; }

        public override string ToString() => $"{FileName} - {Size} bytes - Seq: {SequenceNumber}";
    }
}
