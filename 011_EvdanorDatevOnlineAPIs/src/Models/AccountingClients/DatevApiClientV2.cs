/*
 * Extends the client model with the list of services read from the JSON key services, and shows
 * that list in ToString only as a count.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models.AccountingClients
{
    internal class DatevApiClientV2 : DatevApiClient
    {

        public DatevApiClientV2() : base()
        {
            // Starting with an empty list keeps Services.Count in ToString usable for clients
            // built in code.
            Services = new List<DatevApiService>();
        }

        /// <summary>
        /// Gets or Sets Services
        /// </summary>
        [JsonProperty("services")]
        public List<DatevApiService> Services { get; set; }

        public override string ToString()
        {
            return $"DatevApiClient - Id: '{Id}', ClientNumber: '{ClientNumber}', ConsultantNumber: '{ConsultantNumber}', Name: '{Name}', Services: {Services.Count}";
        }
    }
}
