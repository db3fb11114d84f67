using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// The addressee who holds the account for billing.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAccountHolderForBilling
    {
    }
}
