namespace Evdanor.Models.Enums
{
    /// <summary>
    /// Unknown is 4, not 0; a default value reads as Evdanor.
    /// </summary>
    public enum ApplicationName
    {
        Evdanor = 0,
        EvdanorTransfer = 1,
        Printerbox = 2,
        IndexCreator = 3,
        Unknown = 4,
        EvdanorMandant=5

    }
}
