using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// Personal details of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddresseeDetail
    {
    }
}
