using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// The proprietor of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddresseeProprietor
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "addressee_id", EmitDefaultValue = false)]
        public Guid? AddresseeId { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "valid_from", EmitDefaultValue = false)]
        public DateTime? ValidFrom { get; set; }

        [DataMember(Name = "valid_to", EmitDefaultValue = false)]
        public DateTime? ValidTo { get; set; }
    }
}
