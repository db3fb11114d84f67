/*
 * Models for the Belegebox service: settings with the API base URL, a company and a login, the
 * company records keyed by short JSON names, and a structure that lists those records.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Belegebox
{
    public class BelegeboxSettings
    {
        public string? BelegeboxApiUrl { get; set; }
        public string? Company { get; set; }
        public BelegeboxCredentials Credentials { get; set; }

        /// <summary>
        /// Fills in a fixed default API base URL and an empty credentials object, so Credentials is
        /// non-null until a caller replaces it.
        /// </summary>
        public BelegeboxSettings()
        {
            BelegeboxApiUrl = "https://app.belegebox.de/index.php/apps/customhomeapp/api/v1/";
            Credentials = new BelegeboxCredentials();
        }
    }

    public class BelegeboxCompanyData
    {
        [JsonProperty("company")]
        public string? Company { get; set; }
        
        [JsonProperty("companyname")]
        public string? CompanyName { get; set; }

        [JsonProperty("fname")]
        public string? FirstName { get; set; }

        [JsonProperty("lname")]
        public string? LastName { get; set; }

        [JsonProperty("folders")]
        public List<string>? Folders { get; set; }
    }

    public class BelegeboxCredentials
    {
        public string? Username { get; set; }
        
        public string? Password { get; set; }
    }

    public class BelegeboxStructure
    {
        public List<BelegeboxCompanyData>? BelegeboxCompanyData { get; set; }

        /// <summary>
        /// Starts with an empty list so callers can add company records without a null check.
        /// </summary>
        public BelegeboxStructure()
        {
            BelegeboxCompanyData = new List<BelegeboxCompanyData>();
        }
    }
}
