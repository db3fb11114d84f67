/*
 * Adds a list of client models to the DatevApiResponse base type.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models.AccountingClients
{
    internal class GetClientsResponse200 : DatevApiResponse
    {
        public List<DatevApiClient> ApiClients { get; set; }
    }
}
