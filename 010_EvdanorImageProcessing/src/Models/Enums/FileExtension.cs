/*
 * Lists four file formats whose values follow their order, from Jpeg at 0 to Tiff at 3.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum FileExtension
{
    Jpeg,
    Pdf,
    Png,
    Tiff
}
