using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// The metadata of a bank account of an addressee.
    /// </summary>
    [DataContract]
    internal class MasterClientFullBankAccount
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "iban", EmitDefaultValue = false)]
        public string Iban { get; set; }

        [DataMember(Name = "bic", EmitDefaultValue = false)]
        public string Bic { get; set; }

        [DataMember(Name = "bank_name", EmitDefaultValue = false)]
        public string BankName { get; set; }

        [DataMember(Name = "account_holder", EmitDefaultValue = false)]
        public string AccountHolder { get; set; }
    }
}
