namespace Evdanor.Models.Enums.Twain
{
    /// <summary>
    /// Normal is 0, so an unset paper type means normal paper.
    /// </summary>
    public enum TwainPaperType
    {
        Normal = 0,
        Thin = 1, //mind. 50g
        Thick = 2 // bis 120g
    }
}
