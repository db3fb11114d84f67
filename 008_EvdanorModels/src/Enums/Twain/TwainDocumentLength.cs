namespace Evdanor.Models.Enums.Twain
{
    /// <summary>
    /// Numbers are not indices: Short is 0, Medium 1000, Long 5588.
    /// </summary>
    public enum TwainDocumentLength
    {
        // S: 8.3 in 
        Short = 0, // 1100px @ 133 dpi

        // M: 11.7 in
        Medium = 1000, // 1700px @ 145 dpi

        // L: 57.2 in
        Long = 5588 // 29692 px @ 520 dpi
    }
}
