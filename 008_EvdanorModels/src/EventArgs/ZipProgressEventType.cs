/*
 * Zip progress stages numbered implicitly from AddingStarted = 0 to ErrorSaving = 23, grouped into
 * adding, reading, saving and extracting.
 */
namespace Evdanor.Models.EventArgs
{
    public enum ZipProgressEventType
    {
        /// <summary>
        /// Values are positional, so inserting a member shifts every later number, such as
        /// ErrorSaving's 23.
        /// </summary>
        AddingStarted,
        AddingAfterAddEntry,
        AddingCompleted,
        ReadingStarted,
        ReadingBeforeReadEntry,
        ReadingAfterReadEntry,
        ReadingCompleted,
        ReadingArchiveBytesRead,
        SavingStarted,
        SavingBeforeWriteEntry,
        SavingAfterWriteEntry,
        SavingCompleted,
        SavingAfterSaveTempArchive,
        SavingBeforeRenameTempArchive,
        SavingAfterRenameTempArchive,
        SavingAfterCompileSelfExtractor,
        SavingEntryBytesRead,
        ExtractingBeforeExtractEntry,
        ExtractingAfterExtractEntry,
        ExtractingExtractEntryWouldOverwrite,
        ExtractingEntryBytesWritten,
        ExtractingBeforeExtractAll,
        ExtractingAfterExtractAll,
        ErrorSaving
    }
}
