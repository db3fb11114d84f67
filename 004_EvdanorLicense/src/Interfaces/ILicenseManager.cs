/*
 * Contract for a license manager that is generic over the decoded license type T. It checks or
 * decrypts a license string, exposes the errors, status and type it found, and offers a Try-style
 * check for signed offline tokens.
 */
using Evdanor.License.Models.Enums;
using Evdanor.License.Models.Licenses;
using Evdanor.Models.Enums;
using System.Collections.Generic;

namespace Evdanor.License.Interfaces
{
    public interface ILicenseManager<T>
    {
        List<string> LicenseErrors { get; }

        LicenseStatus LicenseStatus { get; }

        LicenseType LicenseType { get; }

        bool CheckMyLicense(string license, string hardwareId, ApplicationName applicationName = ApplicationName.Unknown);

        T DecryptLicense(string license);

        bool TryValidateSignedOfflineLicense(string token, string detectedHardwareId, ApplicationName applicationName,
            out T license, out string failReason);
    }
}
