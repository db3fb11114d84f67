using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// The addressee who receives the correspondence.
    /// </summary>
    [DataContract]
    internal class MasterClientFullCorrespondenceRecipient
    {
    }
}
