/*
 * Adds DoNotChange before ColorMode's three members, so BlackWhite is 1 here but 0 in ColorMode.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum ChangeColorMode
{
    DoNotChange,
    BlackWhite,
    Grayscale,
    Color
}
