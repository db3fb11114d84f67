/*
 * Helper-library response holding the master clients as a nullable list, plus a separate total
 * count.
 */
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients;
using Evdanor.Helper.Models;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.MasterDataMasterClients;

internal class MasterDataMasterClientResponse : Evdanor.Helper.Models.ApiResponseObject
{
    public List<MasterClientFull>? ApiMyTaxClients { get; set; }
    public int TotalCount { get; set; }
}
