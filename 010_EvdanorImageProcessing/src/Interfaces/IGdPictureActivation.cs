/*
 * Activates the GdPicture library, optionally with an explicit license mode.
 */
using Evdanor.ImageProcessing.Models.Enums;

namespace Evdanor.ImageProcessing.Interfaces;
public interface IGdPictureActivation
{
    void ActivateGdPicture();
    void ActivateGdPicture(LicenseMode licenseMode);
}
