namespace Evdanor.Models.Datev.DatevDms
{
    /// <summary>
    /// No member is 0, so default(DmsClass) matches neither.
    /// </summary>
    public enum DmsClass
    {
        // Alphabetisch, Index X
        Dokument = 1,

        // Chronologisch, Index Datum
        Beleg = 3,
    }
}
