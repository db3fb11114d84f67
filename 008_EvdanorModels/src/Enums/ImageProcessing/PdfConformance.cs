/*
 * PDF conformance levels: -1 unknown, 0 plain PDF, 1 to 11 PDF/A, 12 to 20 PDF versions, 21
 * PDF/UA-1.
 */
namespace Evdanor.Models.Enums.ImageProcessing
{
    public enum PdfConformance
    {
        Unknown = -1,
        PDF = 0,
        PDF_A_1a=1,
        PDF_A_1b=2,
        PDF_A_2a=3,
        PDF_A_2u=4,
        PDF_A_2b=5,
        PDF_A_3a=6,
        PDF_A_3u=7,
        PDF_A_3b=8,
        PDF_A_4 = 9,
        PDF_A_4e = 10,
        PDF_A_4f = 11,
        PDF1_0=12,
        PDF1_1=13,
        PDF1_2=14,
        PDF1_3=15,
        PDF1_4=16,
        PDF1_5=17,
        PDF1_6=18,
        PDF1_7=19,
        PDF2_0=20,
        PDF_UA_1=21,
        /// <summary>
        /// Alias of PDF (0).
        /// </summary>
        PdfNoAConformance = PDF,
    }
}
