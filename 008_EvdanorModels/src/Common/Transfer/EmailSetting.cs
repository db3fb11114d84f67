/*
 * Extends the transfer target with mail settings: sender account, server, port, SSL choice and
 * sender address. It also holds the tenant, client and secret values for a Microsoft 365 account.
 */
using Evdanor.Models.Enums.Email;

namespace Evdanor.Models.Common.Transfer;

public class EmailSetting : TargetPath
{
    public string Username { get; set; }
    public string Password { get; set; }
    public string Server { get; set; }
    public int Port { get; set; }
    public bool UseSsl { get; set; }
    public SslOption SslOption { get; set; }
    public string AdressSender { get; set; }

    public string M365TenantId { get; set; }
    public string M365ClientId { get; set; }
    public string M365ClientSecret { get; set; }
}
