using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// A text value of an addressee with the period it is valid for.
    /// </summary>
    [DataContract]
    internal class MasterClientFullHistoricalValueString
    {
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(Name = "valid_from", EmitDefaultValue = false)]
        public DateTime? ValidFrom { get; set; }

        [DataMember(Name = "valid_to", EmitDefaultValue = false)]
        public DateTime? ValidTo { get; set; }

        [DataMember(Name = "currently_valid", EmitDefaultValue = false)]
        public bool? CurrentlyValid { get; set; }
    }
}
