using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// A communication channel (phone, e-mail, ...) of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullCommunication
    {
    }
}
