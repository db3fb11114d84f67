namespace Evdanor.ImageProcessing.Models.Enums;

/// <summary>
/// Trial is zero and therefore the default.
/// </summary>
public enum LicenseMode
{
    Trial,
    Live,
    ImagingPro,
    // The register creator (014's logo conversion) runs under the live licence.
    RegisterCreator = Live
}
