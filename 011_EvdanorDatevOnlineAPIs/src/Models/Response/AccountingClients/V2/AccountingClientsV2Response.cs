/*
 * Success bodies for the second client API version: one carries a nullable list of clients, the
 * other a single nullable client.
 */
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Models.AccountingClients;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V2;

/// <summary>
/// 2xx
/// </summary>
internal class GetClientsV2Response : ApiResponseObject
{
    public List<DatevApiClientV2>? ApiClients { get; set; }
}

internal class GetClientV2Response : ApiResponseObject
{
    public DatevApiClientV2? ApiClient { get; set; }
}
