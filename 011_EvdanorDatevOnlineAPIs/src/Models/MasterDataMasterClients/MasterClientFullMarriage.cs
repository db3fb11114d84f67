using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// A marriage between two addressees.
    /// </summary>
    [DataContract]
    internal class MasterClientFullMarriage
    {
    }
}
