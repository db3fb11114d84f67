/*
 * Holds tenant and client IDs plus a secret, and is nested inside MailReceiverSettings. The
 * two-argument constructor leaves ClientSecret null, so the secret must be set separately where
 * one is needed.
 */
namespace Evdanor.Config.Models
{
    public class M365Settings
    {
        public string TenantId { get; set; }
        public string ClientId { get; set; }

        public string ClientSecret { get; set; }


        public M365Settings() { }

        public M365Settings(string tenantId, string clientId)
        {
            TenantId = tenantId;
            ClientId = clientId;
        }

        public M365Settings(string tenantId, string clientId, string clientSecret)
        {
            TenantId = tenantId;
            ClientId = clientId;
            ClientSecret = clientSecret;
        }
    }
}
