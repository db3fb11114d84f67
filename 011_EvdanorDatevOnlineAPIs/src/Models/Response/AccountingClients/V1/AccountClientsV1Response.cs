/*
 * Response shapes for the first client API version. The success body holds a nullable client list,
 * the 401 and 404 classes add no fields, and the 403 class reuses the affected-elements error
 * layout.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Evdanor.Datev.OnlineAPIs.Models.AccountingClients;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V2;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V1;

/// <summary>
/// 2xx
/// </summary>
internal class GetClientsResponse : ApiResponseObject
{
    public List<DatevApiClient>? ApiClients { get; set; }
}

internal class ApiResponse401 : ApiResponseObject
{
}

internal class ApiResponse403 : AffectedElementsResponse
{
}

internal class ApiResponse404 : ApiResponseObject
{
}
