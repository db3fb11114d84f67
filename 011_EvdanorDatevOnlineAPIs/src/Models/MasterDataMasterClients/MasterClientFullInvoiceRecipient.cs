using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// An addressee who receives invoices.
    /// </summary>
    [DataContract]
    internal class MasterClientFullInvoiceRecipient
    {
    }
}
