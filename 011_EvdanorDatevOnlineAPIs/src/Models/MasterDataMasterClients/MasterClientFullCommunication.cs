using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// A communication channel (phone, e-mail, ...) of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullCommunication
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        [DataMember(Name = "data", EmitDefaultValue = false)]
        public string Data { get; set; }

        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }

        [DataMember(Name = "is_main_communication", EmitDefaultValue = false)]
        public bool? IsMainCommunication { get; set; }
    }
}
