/*
 * Carries a device identifier and activation code, which Json.NET reads and writes under the JSON
 * names DeviceId and Code.
 */
using Newtonsoft.Json;

namespace Evdanor.ApiClient2.Models
{
    public class TokenHardwareIdAndActivationCode
    {
        /// <summary>
        /// The JSON key DeviceId maps onto HardwareId, so renaming the property leaves the wire
        /// format unchanged.
        /// </summary>
        [JsonProperty("DeviceId")]
        public string HardwareId
        {
            get;
            set;
        }

        [JsonProperty("Code")]
        public string ActivationCode
        {
            get;
            set;
        }

        /// <summary>
        /// Json.NET can create the object through this constructor, then fill properties.
        /// </summary>
        public TokenHardwareIdAndActivationCode()
        {
        }

        public TokenHardwareIdAndActivationCode(string deviceId, string code)
        {
            HardwareId = deviceId;
            ActivationCode = code;
        }
    }
}
