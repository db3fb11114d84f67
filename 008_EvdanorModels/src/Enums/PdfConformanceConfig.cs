namespace Evdanor.Models.Enums
{
    /// <summary>
    /// Unknown is 0 and numbers differ from PdfConformance; map by name, not cast.
    /// </summary>
    public enum PdfConformanceConfig
    {
        Unknown = 0,
        PDF = 1,
        PDF_A_1a = 2,
        PDF_A_1b = 3,
        PDF_A_2a = 4,
        PDF_A_2u = 5,
        PDF_A_2b = 6,
        PDF_A_3a = 7,
        PDF_A_3u = 8,
        PDF_A_3b = 9,
        PDF_A_4 = 10,
        PDF_A_4e = 11,
        PDF_A_4f = 12,
        PDF1_0 = 13,
        PDF1_1 = 14,
        PDF1_2 = 15,
        PDF1_3 = 16,
        PDF1_4 = 17,
        PDF1_5 = 18,
        PDF1_6 = 19,
        PDF1_7 = 20,
        PDF2_0 = 21,
        PDF_UA_1 = 22
    }
}
