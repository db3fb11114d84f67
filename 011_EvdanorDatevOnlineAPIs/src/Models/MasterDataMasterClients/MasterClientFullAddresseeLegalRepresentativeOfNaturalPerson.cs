using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// A legal representative of a natural person addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddresseeLegalRepresentativeOfNaturalPerson
    {
    }
}
