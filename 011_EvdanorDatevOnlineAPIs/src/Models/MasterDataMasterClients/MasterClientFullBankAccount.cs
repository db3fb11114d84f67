using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// The metadata of a bank account of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullBankAccount
    {
    }
}
