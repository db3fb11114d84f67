using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// A contact person of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddresseeContactPerson
    {
    }
}
