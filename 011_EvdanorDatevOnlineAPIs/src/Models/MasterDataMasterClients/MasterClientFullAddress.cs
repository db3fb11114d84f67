using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// An address of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddress
    {
    }
}
