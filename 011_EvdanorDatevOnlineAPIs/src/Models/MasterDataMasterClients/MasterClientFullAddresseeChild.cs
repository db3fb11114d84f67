using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// A child of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddresseeChild
    {
    }
}
