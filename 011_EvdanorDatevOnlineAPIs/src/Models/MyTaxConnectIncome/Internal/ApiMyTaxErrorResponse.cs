using Evdanor.Datev.OnlineAPIs.Models.MyTax;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// Error body (problem details) of the mytax-income-tax-documents API.
/// </summary>
internal class ApiMyTaxErrorResponse : ErrorDetails
{
}
