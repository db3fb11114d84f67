/*
 * Reads a token and its expiry from JSON and exposes that expiry as a local DateTime.
 */
using Newtonsoft.Json;
using System;

namespace Evdanor.ApiClient2.Models
{
    public class TokenResponse
    {
        [JsonProperty("token")]
        public string Token
        {
            get;
            set;
        }

        [JsonProperty("expires")]
        public long ExpiresInTicks
        {
            get;
            set;
        }

        public DateTime ExpiresOn
        {
            get
            {
                // AddTicks counts from DateTime.MinValue with Kind Unspecified, which ToLocalTime
                // treats as UTC. Negative or too-large tick counts throw.
                return new DateTime().AddTicks(ExpiresInTicks).ToLocalTime();
            }
        }

        public TokenResponse()
        {
        }
    }
}
