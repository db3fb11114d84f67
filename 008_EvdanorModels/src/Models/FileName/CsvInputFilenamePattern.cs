/*
 * A filename pattern that also names a CSV file and the column to read for each record.
 */
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.FileName
{
    public class CsvInputFilenamePattern : FilenamePattern
    {
        public string? CsvFileName { get; set; }

        public string? CsvColumnNameForRecord { get; set; }
    }
}
