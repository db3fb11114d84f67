using System;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// An ultimate beneficial owner of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddresseeUltimateBeneficialOwner
    {
    }
}
