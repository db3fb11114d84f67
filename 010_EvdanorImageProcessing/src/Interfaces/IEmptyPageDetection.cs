/*
 * Decides emptiness from a blank flag, a blank-page value and OCR text.
 */
namespace Evdanor.ImageProcessing.Interfaces;

public interface IEmptyPageDetection
{
    bool IsEmptyPage(bool isBlank, float blankPageValue, string ocrText);
}
