/*
 * Lists seven ways of reducing an image to black and white, where Normal is 0.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum BitonalProcessingMethod
{
    Normal,
    AT,
    Bradley,
    Fast,
    OptimalOcr,
    Sauvola,
    WAN,
}
