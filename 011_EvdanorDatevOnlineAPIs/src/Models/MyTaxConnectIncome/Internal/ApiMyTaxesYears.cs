namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// The tax years of a client and the years that can be added.
/// </summary>
public class ApiMyTaxesYears
{
    public List<int> AvailableYears { get; set; }

    public List<int> AddableYears { get; set; }
}
