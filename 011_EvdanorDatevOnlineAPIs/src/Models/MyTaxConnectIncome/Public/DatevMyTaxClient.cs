namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Public;

/// <summary>
/// A "Meine Steuern" client as handed to callers.
/// </summary>
public class DatevMyTaxClient
{
    public string Id { get; set; }

    public string Name { get; set; }

    public string Email { get; set; }

    public string Lueid { get; set; }

    public string Zmoid { get; set; }
}
