/*
 * Kinds of license, with None as the last member, valued 5.
 */
namespace Evdanor.License.Models.Enums
{
    public enum LicenseType
    {
        OfflineLicense,
        LongTermLicense,
        ApiLicense,
        DeveloperLicense,
        TemporaryLicense,
        None
    }
}
