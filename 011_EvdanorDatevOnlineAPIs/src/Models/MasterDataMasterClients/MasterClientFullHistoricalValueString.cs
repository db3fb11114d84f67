using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// A text value of an addressee with the period it is valid for.
    /// </summary>
    [DataContract]
    internal class MasterClientFullHistoricalValueString
    {
    }
}
