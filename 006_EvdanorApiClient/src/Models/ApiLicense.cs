/*
 * License data exchanged with the API. ToString prints HardwareId, ExpirationDate, Serial and
 * ActivationCode, and always shows '--' in place of FeaturesCode. LicenseDescription, LicenseKey
 * and LockItems start empty rather than null, while the other strings start as null.
 */
namespace Evdanor.ApiClient.Models;

public class ApiLicense
{
    public string HardwareId { get; set; } = null!;
    public DateTime ExpirationDate { get; set; }
    public string FeaturesCode { get; set; } = null!;
    public string Serial { get; set; } = null!;
    public string ActivationCode { get; set; } = null!;
    public string CustomerName { get; set; } = null!;
    public string Application { get; set; } = null!;
    public override string ToString()
    {
        return $"ApiLicense - HardwareId: '{HardwareId}', FeaturesCode: '--', ExpirationDate: '{ExpirationDate}', Serial: '{Serial}', ActivationCode: '{ActivationCode}'";
    }
    public string LicenseDescription { get; set; } = string.Empty;
    public List<string> LockItems { get; set; } = [];
    public string LicenseKey { get; set; } = string.Empty;
}
