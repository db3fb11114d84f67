/*
 * Holds one root folder object, not a list; the tree of folders below it is reached through its
 * SubFolders.
 */
namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// 200 answer of GET /clients/{id}/tax-years/{year}/folders.
/// </summary>
internal class MyTaxConnectIncomeGetClientTaxYearFoldersResponse : Evdanor.Helper.Models.ApiResponseObject
{
    public ApiMyTaxClientTaxYearFolder ApiMyTaxClientTaxYearFolders { get; set; }
}
