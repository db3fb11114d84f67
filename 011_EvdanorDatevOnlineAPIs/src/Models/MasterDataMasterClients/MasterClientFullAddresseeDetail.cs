using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// Personal details of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddresseeDetail
    {
        [DataMember(Name = "date_of_birth", EmitDefaultValue = false)]
        public DateTime? DateOfBirth { get; set; }

        [DataMember(Name = "nationality", EmitDefaultValue = false)]
        public string Nationality { get; set; }

        [DataMember(Name = "other_nationalities", EmitDefaultValue = false)]
        public List<MasterClientFullAddresseeDetailOtherNationality> OtherNationalities { get; set; }
    }
}
