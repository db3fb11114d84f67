/*
 * Extends DatevApiResponse with a single V2 client and a list of V2 clients.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models.AccountingClients
{
    internal class GetClientV2Response200 : DatevApiResponse
    {
        public DatevApiClientV2 ApiClient { get; set; }

        public List<DatevApiClientV2> ApiClients { get; set; }
    }
}
