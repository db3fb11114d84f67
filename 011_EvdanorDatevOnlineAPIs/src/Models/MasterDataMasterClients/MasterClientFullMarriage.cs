using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// A marriage between two addressees.
    /// </summary>
    [DataContract]
    internal class MasterClientFullMarriage
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "partner_a_id", EmitDefaultValue = false)]
        public Guid? PartnerAId { get; set; }

        [DataMember(Name = "partner_b_id", EmitDefaultValue = false)]
        public Guid? PartnerBId { get; set; }

        [DataMember(Name = "married_since", EmitDefaultValue = false)]
        public DateTime? MarriedSince { get; set; }

        [DataMember(Name = "married_until", EmitDefaultValue = false)]
        public DateTime? MarriedUntil { get; set; }
    }
}
