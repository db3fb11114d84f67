namespace Evdanor.ImageProcessing.Models.Enums;

/// <summary>
/// Trial is zero and therefore the default.
/// </summary>
public enum LicenseMode
{
    Trial,
    Live,
    ImagingPro,
    RegisterCreator
}
