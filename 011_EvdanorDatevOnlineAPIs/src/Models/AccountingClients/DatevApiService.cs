using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models.AccountingClients
{
    /// <summary>
    /// A booked service, its name paired with the scopes granted for it.
    /// </summary>
    internal class DatevApiService
    {
        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Scopes
        /// </summary>
        [JsonProperty("scopes")]
        public List<string> Scopes { get; set; }

        public override string ToString()
        {
            // The scopes are joined with ", ". String.Join throws if Scopes is null.
            return $"DatevApiService - Name: '{Name}', Scopes: '{String.Join(", ", Scopes)}'";
        }
    }
}
