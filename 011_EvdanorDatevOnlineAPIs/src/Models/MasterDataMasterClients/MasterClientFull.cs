using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// One master client of GET /master-clients (master-data-master-clients v3): its data environment and its master data container.
    /// </summary>
    [DataContract]
    internal class MasterClientFull
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "data_environment_number", EmitDefaultValue = false)]
        public int? DataEnvironmentNumber { get; set; }

        [DataMember(Name = "container", EmitDefaultValue = false)]
        public MasterClientFullContainer Container { get; set; }
    }
}
