namespace Evdanor.Models.EventArgs
{
    /// <summary>
    /// Progress of an archive extraction, counted both by entries and by bytes.
    /// </summary>
    public class ExtractProgressEventArgs : System.EventArgs
    {
        public long EntriesTotal { get; set; }

        public long EntriesExtracted { get; set; }

        public long BytesTransferred { get; set; }

        public long TotalBytesToTransfer { get; set; }

        public ZipProgressEventType EventType { get; set; }

        /// <summary>
        /// Computed from entries, not bytes; for example 3 of 12 entries gives 25.
        /// </summary>
        public int ProgressPercentage
        {
            get
            {
                // Guards the start of extraction, including when EntriesTotal has not been set
                // yet, so the division below never divides by zero.
                if (EntriesTotal == 0) return 0;
                return (int) System.Math.Abs(EntriesExtracted * 100 / EntriesTotal);
            }
        }

        public override string ToString()
        {
            return $"ExtractProgress - Event: {EventType}, Entries: {EntriesExtracted} / {EntriesTotal}, Transfered: {BytesTransferred} / {TotalBytesToTransfer}";
        }
    }
}
