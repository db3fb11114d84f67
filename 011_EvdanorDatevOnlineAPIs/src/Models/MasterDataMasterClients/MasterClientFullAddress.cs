using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// An address of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddress
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "street", EmitDefaultValue = false)]
        public string Street { get; set; }

        [DataMember(Name = "postal_code", EmitDefaultValue = false)]
        public string PostalCode { get; set; }

        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        [DataMember(Name = "country_code", EmitDefaultValue = false)]
        public string CountryCode { get; set; }

        [DataMember(Name = "is_correspondence_address", EmitDefaultValue = false)]
        public bool? IsCorrespondenceAddress { get; set; }

        [DataMember(Name = "valid_from", EmitDefaultValue = false)]
        public DateTime? ValidFrom { get; set; }

        [DataMember(Name = "valid_to", EmitDefaultValue = false)]
        public DateTime? ValidTo { get; set; }
    }
}
