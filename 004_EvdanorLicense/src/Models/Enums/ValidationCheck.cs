/*
 * Kinds of condition a LicenseCheck can test: application, expiry or hardware id.
 */
namespace Evdanor.License.Models.Enums
{
    public enum ValidationCheck
    {
        ApplicationId,
        ExpirationTime,
        HardwareId
    }
}
