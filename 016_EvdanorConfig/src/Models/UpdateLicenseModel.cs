/*
 * All members are nullable strings with no defaults, and the class does no parsing or validation,
 * including of Expiration and Features.
 */
namespace Evdanor.Config.Models
{
    public class UpdateLicenseModel
    {
        public string? HardwareId { get; set; }

        public string? Serial { get; set; }

        public string? Expiration { get; set; }

        public string? ActivationCode { get; set; }

        public string? Features { get; set; }

        public string? Contractor { get; set; }

        public string? Information { get; set; }

        public string? PreviousActivationCode { get; set; }
    }
}
