using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// The proprietor of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddresseeProprietor
    {
    }
}
