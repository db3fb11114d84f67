/*
 * Holds a tenant ID, client ID and client secret with the same shape as M365Settings. The
 * two-argument constructor leaves ClientSecret null, and the parameterless one leaves all three
 * null.
 */
namespace Evdanor.Config.Models
{
    public class M365OneDriveSetting
    {
        public string TenantId { get; set; }
        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public M365OneDriveSetting() { }

        public M365OneDriveSetting(string tenantId, string clientId)
        {
            TenantId = tenantId;
            ClientId = clientId;
        }

        public M365OneDriveSetting(string tenantId, string clientId, string clientSecret)
        {
            TenantId = tenantId;
            ClientId = clientId;
            ClientSecret = clientSecret;
        }
    }
}
