namespace Evdanor.ImageProcessing.Models.Enums;

/// <summary>
/// Trial is zero and therefore the default.
/// </summary>
public enum LicenseMode
{
    Trial,
    Live,
    // The program's start (ImagingPro) and the register creator (014's logo conversion) run
    // under the live licence.
    ImagingPro = Live,
    RegisterCreator = Live
}
