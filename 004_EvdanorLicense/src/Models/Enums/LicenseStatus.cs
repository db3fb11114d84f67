/*
 * Possible outcomes of a license check: valid, invalid, expired or inactive.
 */
namespace Evdanor.License.Models.Enums
{
    public enum LicenseStatus
    {
        Valid,
        Invalid,
        Expired,
        Inactive
    }
}
