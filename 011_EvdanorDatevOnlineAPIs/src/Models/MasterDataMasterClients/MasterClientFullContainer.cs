using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// Client&#39;s master data including links to associated master data.
    /// </summary>
    [DataContract]
    internal class MasterClientFullContainer : IEquatable<MasterClientFullContainer>
    {
        /// <summary>
        /// Defines Status
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StatusEnum
        {
            /// <summary>
            /// Enum Active for value: active
            /// </summary>
            [EnumMember(Value = "active")]
            Active = 1,

            /// <summary>
            /// Enum Inactive for value: inactive
            /// </summary>
            [EnumMember(Value = "inactive")]
            Inactive = 2
        }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name = "status", EmitDefaultValue = false)]
        public StatusEnum Status { get; set; }

        /// <summary>
        /// Defines Type
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TypeEnum
        {
            /// <summary>
            /// Enum Naturalperson for value: natural_person
            /// </summary>
            [EnumMember(Value = "natural_person")]
            Naturalperson = 1,

            /// <summary>
            /// Enum Legalperson for value: legal_person
            /// </summary>
            [EnumMember(Value = "legal_person")]
            Legalperson = 2,

            /// <summary>
            /// Enum Individualenterprise for value: individual_enterprise
            /// </summary>
            [EnumMember(Value = "individual_enterprise")]
            Individualenterprise = 3,

            /// <summary>
            /// Enum Undefined for value: undefined
            /// </summary>
            [EnumMember(Value = "undefined")]
            Undefined = 4
        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public TypeEnum Type { get; set; }

        /// <summary>
        /// Defines IdentificationStatus
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum IdentificationStatusEnum
        {
            /// <summary>
            /// Enum Complete for value: complete
            /// </summary>
            [EnumMember(Value = "complete")]
            Complete = 1,

            /// <summary>
            /// Enum Incomplete for value: incomplete
            /// </summary>
            [EnumMember(Value = "incomplete")]
            Incomplete = 2
        }

        /// <summary>
        /// Gets or Sets IdentificationStatus
        /// </summary>
        [DataMember(Name = "identification_status", EmitDefaultValue = false)]
        public IdentificationStatusEnum? IdentificationStatus { get; set; }

        /// <summary>
        /// Defines RiskAssessment
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum RiskAssessmentEnum
        {
            /// <summary>
            /// Enum Low for value: low
            /// </summary>
            [EnumMember(Value = "low")]
            Low = 1,

            /// <summary>
            /// Enum Medium for value: medium
            /// </summary>
            [EnumMember(Value = "medium")]
            Medium = 2,

            /// <summary>
            /// Enum High for value: high
            /// </summary>
            [EnumMember(Value = "high")]
            High = 3
        }

        /// <summary>
        /// Gets or Sets RiskAssessment
        /// </summary>
        [DataMember(Name = "risk_assessment", EmitDefaultValue = false)]
        public RiskAssessmentEnum? RiskAssessment { get; set; }

        /// <summary>
        /// Defines TransparencyRegister
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TransparencyRegisterEnum
        {
            /// <summary>
            /// Enum Noinspection for value: no_inspection
            /// </summary>
            [EnumMember(Value = "no_inspection")]
            Noinspection = 1,

            /// <summary>
            /// Enum Entriescorrect for value: entries_correct
            /// </summary>
            [EnumMember(Value = "entries_correct")]
            Entriescorrect = 2,

            /// <summary>
            /// Enum Discrepanciesfound for value: discrepancies_found
            /// </summary>
            [EnumMember(Value = "discrepancies_found")]
            Discrepanciesfound = 3
        }

        /// <summary>
        /// Gets or Sets TransparencyRegister
        /// </summary>
        [DataMember(Name = "transparency_register", EmitDefaultValue = false)]
        public TransparencyRegisterEnum? TransparencyRegister { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterClientFullContainer" /> class.
        /// </summary>
        /// <param name="id">Uuid, which uniquely identifies the client .</param>
        /// <param name="clientSince">A date designating the first date the client existed as an entity..</param>
        /// <param name="clientTo">A date designating the final date the client existed as an entity..</param>
        /// <param name="name">Client&#39;s name &amp; form of address. (required).</param>
        /// <param name="differingName">Client&#39;s differing (english) name..</param>
        /// <param name="number">Client&#39;s number, which uniquely identifies the client within a company. (required).</param>
        /// <param name="consultantNumber">A number, which uniquely identifies the client&#39;s consultant within a company. (required).</param>
        /// <param name="businessPartnerId">Identifier, which uniquely identifies the client within the suppliers data of DATEV eG..</param>
        /// <param name="note">A note about the client..</param>
        /// <param name="legalPersonId">Uuid, which uniquely identifies the client&#39;s legal person..</param>
        /// <param name="naturalPersonId">Uuid, which uniquely identifies the client&#39;s natural person..</param>
        /// <param name="status">Status.</param>
        /// <param name="timestamp">Timestamp of the last update..</param>
        /// <param name="type">Type of client master.</param>
        /// <param name="identificationStatus">IdentificationStatus.</param>
        /// <param name="identificationCheckedOn">Date of the last identity check..</param>
        /// <param name="identificationComment">A note about the identity check..</param>
        /// <param name="riskAssessmentDate">Date of the last risk assessment..</param>
        /// <param name="riskAssessmentReason">A note about the risk assessment..</param>
        /// <param name="riskAssessment">RiskAssessment.</param>
        /// <param name="transparencyRegisterComment">A note about the transparency register..</param>
        /// <param name="transparencyRegisterCheckedOn">Date of the last transparency register inspection..</param>
        /// <param name="transparencyRegister">TransparencyRegister.</param>
        /// <param name="estoId">Identifier of the client in DATEV Kanzlei-Office..</param>
        /// <param name="invoiceRecipients">List of invoice recipients..</param>
        /// <param name="correspondenceRecipient">correspondence_recipient.</param>
        /// <param name="accountHolderForBilling">account_holder_for_billing.</param>
        /// <param name="addressees">List of attached addressees..</param>
        /// <param name="marriages">List of marriages..</param>
        public MasterClientFullContainer(Guid? id = default, DateTime? clientSince = default, DateTime? clientTo = default, string name = default, string differingName = default, int? number = default, int? consultantNumber = default, int? businessPartnerId = default, string note = default, Guid? legalPersonId = default, Guid? naturalPersonId = default, StatusEnum status = default, DateTime? timestamp = default, TypeEnum type = default, IdentificationStatusEnum? identificationStatus = default, DateTime? identificationCheckedOn = default, string identificationComment = default, DateTime? riskAssessmentDate = default, string riskAssessmentReason = default, RiskAssessmentEnum? riskAssessment = default, string transparencyRegisterComment = default, DateTime? transparencyRegisterCheckedOn = default, TransparencyRegisterEnum? transparencyRegister = default, Guid? estoId = default, List<MasterClientFullInvoiceRecipient> invoiceRecipients = default, MasterClientFullCorrespondenceRecipient correspondenceRecipient = default, MasterClientFullAccountHolderForBilling accountHolderForBilling = default, List<MasterClientFullAddressee> addressees = default, List<MasterClientFullMarriage> marriages = default)
        {
            // to ensure "name" is required (not null)
            if (name == null)
            {
                // Name is checked before any assignment, so a failed call leaves no partly built
                // object behind. The exception type is InvalidDataException, not
                // ArgumentNullException, so callers must catch that type.
                throw new InvalidDataException("name is a required property for MasterClientFullContainer and cannot be null");
            }
            // An empty string passes this check, because only null is rejected.
            this.Name = name;
            // to ensure "number" is required (not null)
            if (number == null)
            {
                // Number is nullable in the signature only so it can share the default-argument
                // pattern. A null here stops construction, so a constructed object always starts
                // with a value, although the public setter can clear it later.
                throw new InvalidDataException("number is a required property for MasterClientFullContainer and cannot be null");
            }
            // Zero and negative numbers are accepted, because only null is tested.
            this.Number = number;
            // to ensure "consultantNumber" is required (not null)
            if (consultantNumber == null)
            {
                // ConsultantNumber is the last required check. Every optional field is assigned
                // only after all three required checks have passed.
                throw new InvalidDataException("consultantNumber is a required property for MasterClientFullContainer and cannot be null");
            }
            // From here on, no argument is validated. Nulls and defaults are stored as given.
            this.ConsultantNumber = consultantNumber;
            // Status and Type are assigned even when the caller passes nothing. Their default is
            // 0, which matches no declared member. Because EmitDefaultValue is false, a 0 here is
            // left out of data contract output rather than written as a name.
            this.Status = status;
            // Type follows the same rule as Status. A default of 0 is distinct from Undefined (4),
            // so "not given" and "undefined" are different states on this object.
            this.Type = type;
            // Id may stay null, for example on an object that has not been stored yet. Because
            // EmitDefaultValue is false, a null Id is left out of data contract output.
            this.Id = id;
            this.ClientSince = clientSince;
            // No ordering between ClientSince and ClientTo is enforced here. Either one, or both,
            // may be null.
            this.ClientTo = clientTo;
            this.DifferingName = differingName;
            this.BusinessPartnerId = businessPartnerId;
            this.Note = note;
            this.LegalPersonId = legalPersonId;
            this.NaturalPersonId = naturalPersonId;
            this.Timestamp = timestamp;
            this.IdentificationStatus = identificationStatus;
            this.IdentificationCheckedOn = identificationCheckedOn;
            this.IdentificationComment = identificationComment;
            this.RiskAssessmentDate = riskAssessmentDate;
            this.RiskAssessmentReason = riskAssessmentReason;
            this.RiskAssessment = riskAssessment;
            this.TransparencyRegisterComment = transparencyRegisterComment;
            this.TransparencyRegisterCheckedOn = transparencyRegisterCheckedOn;
            this.TransparencyRegister = transparencyRegister;
            this.EstoId = estoId;
            // The caller's list reference is stored directly, so later changes the caller makes to
            // that list show up in this object, and in its equality checks.
            this.InvoiceRecipients = invoiceRecipients;
            this.CorrespondenceRecipient = correspondenceRecipient;
            this.AccountHolderForBilling = accountHolderForBilling;
            // Addressees is stored by reference, like InvoiceRecipients.
            this.Addressees = addressees;
            // Marriages is stored by reference, like InvoiceRecipients.
            this.Marriages = marriages;
        }

        /// <summary>
        /// Uuid, which uniquely identifies the client
        /// </summary>
        /// <value>Uuid, which uniquely identifies the client</value>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        /// <summary>
        /// A date designating the first date the client existed as an entity.
        /// </summary>
        /// <value>A date designating the first date the client existed as an entity.</value>
        [DataMember(Name = "client_since", EmitDefaultValue = false)]
        public DateTime? ClientSince { get; set; }

        /// <summary>
        /// A date designating the final date the client existed as an entity.
        /// </summary>
        /// <value>A date designating the final date the client existed as an entity.</value>
        [DataMember(Name = "client_to", EmitDefaultValue = false)]
        public DateTime? ClientTo { get; set; }

        /// <summary>
        /// Client&#39;s name &amp; form of address.
        /// </summary>
        /// <value>Client&#39;s name &amp; form of address.</value>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Client&#39;s differing (english) name.
        /// </summary>
        /// <value>Client&#39;s differing (english) name.</value>
        [DataMember(Name = "differing_name", EmitDefaultValue = false)]
        public string DifferingName { get; set; }

        /// <summary>
        /// Client&#39;s number, which uniquely identifies the client within a company.
        /// </summary>
        /// <value>Client&#39;s number, which uniquely identifies the client within a company.</value>
        [DataMember(Name = "number", EmitDefaultValue = false)]
        public int? Number { get; set; }

        /// <summary>
        /// A number, which uniquely identifies the client&#39;s consultant within a company.
        /// </summary>
        /// <value>A number, which uniquely identifies the client&#39;s consultant within a company.</value>
        [DataMember(Name = "consultant_number", EmitDefaultValue = false)]
        public int? ConsultantNumber { get; set; }

        /// <summary>
        /// Identifier, which uniquely identifies the client within the suppliers data of DATEV eG.
        /// </summary>
        /// <value>Identifier, which uniquely identifies the client within the suppliers data of DATEV eG.</value>
        [DataMember(Name = "business_partner_id", EmitDefaultValue = false)]
        public int? BusinessPartnerId { get; set; }

        /// <summary>
        /// A note about the client.
        /// </summary>
        /// <value>A note about the client.</value>
        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }

        /// <summary>
        /// Uuid, which uniquely identifies the client&#39;s legal person.
        /// </summary>
        /// <value>Uuid, which uniquely identifies the client&#39;s legal person.</value>
        [DataMember(Name = "legal_person_id", EmitDefaultValue = false)]
        public Guid? LegalPersonId { get; set; }

        /// <summary>
        /// Uuid, which uniquely identifies the client&#39;s natural person.
        /// </summary>
        /// <value>Uuid, which uniquely identifies the client&#39;s natural person.</value>
        [DataMember(Name = "natural_person_id", EmitDefaultValue = false)]
        public Guid? NaturalPersonId { get; set; }

        /// <summary>
        /// Timestamp of the last update.
        /// </summary>
        /// <value>Timestamp of the last update.</value>
        [DataMember(Name = "timestamp", EmitDefaultValue = false)]
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// Date of the last identity check.
        /// </summary>
        /// <value>Date of the last identity check.</value>
        [DataMember(Name = "identification_checked_on", EmitDefaultValue = false)]
        public DateTime? IdentificationCheckedOn { get; set; }

        /// <summary>
        /// A note about the identity check.
        /// </summary>
        /// <value>A note about the identity check.</value>
        [DataMember(Name = "identification_comment", EmitDefaultValue = false)]
        public string IdentificationComment { get; set; }

        /// <summary>
        /// Date of the last risk assessment.
        /// </summary>
        /// <value>Date of the last risk assessment.</value>
        [DataMember(Name = "risk_assessment_date", EmitDefaultValue = false)]
        public DateTime? RiskAssessmentDate { get; set; }

        /// <summary>
        /// A note about the risk assessment.
        /// </summary>
        /// <value>A note about the risk assessment.</value>
        [DataMember(Name = "risk_assessment_reason", EmitDefaultValue = false)]
        public string RiskAssessmentReason { get; set; }

        /// <summary>
        /// A note about the transparency register.
        /// </summary>
        /// <value>A note about the transparency register.</value>
        [DataMember(Name = "transparency_register_comment", EmitDefaultValue = false)]
        public string TransparencyRegisterComment { get; set; }

        /// <summary>
        /// Date of the last transparency register inspection.
        /// </summary>
        /// <value>Date of the last transparency register inspection.</value>
        [DataMember(Name = "transparency_register_checked_on", EmitDefaultValue = false)]
        public DateTime? TransparencyRegisterCheckedOn { get; set; }

        /// <summary>
        /// Identifier of the client in DATEV Kanzlei-Office.
        /// </summary>
        /// <value>Identifier of the client in DATEV Kanzlei-Office.</value>
        [DataMember(Name = "esto_id", EmitDefaultValue = false)]
        public Guid? EstoId { get; set; }

        /// <summary>
        /// List of invoice recipients.
        /// </summary>
        /// <value>List of invoice recipients.</value>
        [DataMember(Name = "invoice_recipients", EmitDefaultValue = false)]
        public List<MasterClientFullInvoiceRecipient> InvoiceRecipients { get; set; }

        /// <summary>
        /// Gets or Sets CorrespondenceRecipient
        /// </summary>
        [DataMember(Name = "correspondence_recipient", EmitDefaultValue = false)]
        public MasterClientFullCorrespondenceRecipient CorrespondenceRecipient { get; set; }

        /// <summary>
        /// Gets or Sets AccountHolderForBilling
        /// </summary>
        [DataMember(Name = "account_holder_for_billing", EmitDefaultValue = false)]
        public MasterClientFullAccountHolderForBilling AccountHolderForBilling { get; set; }

        /// <summary>
        /// List of attached addressees.
        /// </summary>
        /// <value>List of attached addressees.</value>
        [DataMember(Name = "addressees", EmitDefaultValue = false)]
        public List<MasterClientFullAddressee> Addressees { get; set; }

        /// <summary>
        /// List of marriages.
        /// </summary>
        /// <value>List of marriages.</value>
        [DataMember(Name = "marriages", EmitDefaultValue = false)]
        public List<MasterClientFullMarriage> Marriages { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // This text is meant for people to read, not to parse. Null values print as empty
            // after the colon, and lists print their type name rather than their items.
            StringBuilder sb = new StringBuilder();
            sb.Append("class MasterClientFullContainer {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  ClientSince: ").Append(ClientSince).Append("\n");
            sb.Append("  ClientTo: ").Append(ClientTo).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  DifferingName: ").Append(DifferingName).Append("\n");
            sb.Append("  Number: ").Append(Number).Append("\n");
            sb.Append("  ConsultantNumber: ").Append(ConsultantNumber).Append("\n");
            sb.Append("  BusinessPartnerId: ").Append(BusinessPartnerId).Append("\n");
            sb.Append("  Note: ").Append(Note).Append("\n");
            sb.Append("  LegalPersonId: ").Append(LegalPersonId).Append("\n");
            sb.Append("  NaturalPersonId: ").Append(NaturalPersonId).Append("\n");
            // A Status of 0 prints as the digit 0, because no member has that value.
            sb.Append("  Status: ").Append(Status).Append("\n");
            sb.Append("  Timestamp: ").Append(Timestamp).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            // A null nullable enum appends nothing, so the line ends right after the colon.
            sb.Append("  IdentificationStatus: ").Append(IdentificationStatus).Append("\n");
            sb.Append("  IdentificationCheckedOn: ").Append(IdentificationCheckedOn).Append("\n");
            sb.Append("  IdentificationComment: ").Append(IdentificationComment).Append("\n");
            sb.Append("  RiskAssessmentDate: ").Append(RiskAssessmentDate).Append("\n");
            sb.Append("  RiskAssessmentReason: ").Append(RiskAssessmentReason).Append("\n");
            sb.Append("  RiskAssessment: ").Append(RiskAssessment).Append("\n");
            sb.Append("  TransparencyRegisterComment: ").Append(TransparencyRegisterComment).Append("\n");
            sb.Append("  TransparencyRegisterCheckedOn: ").Append(TransparencyRegisterCheckedOn).Append("\n");
            sb.Append("  TransparencyRegister: ").Append(TransparencyRegister).Append("\n");
            sb.Append("  EstoId: ").Append(EstoId).Append("\n");
            // StringBuilder.Append(object) calls the list's ToString, which gives the collection
            // type name, not the recipients it holds.
            sb.Append("  InvoiceRecipients: ").Append(InvoiceRecipients).Append("\n");
            sb.Append("  CorrespondenceRecipient: ").Append(CorrespondenceRecipient).Append("\n");
            sb.Append("  AccountHolderForBilling: ").Append(AccountHolderForBilling).Append("\n");
            sb.Append("  Addressees: ").Append(Addressees).Append("\n");
            sb.Append("  Marriages: ").Append(Marriages).Append("\n");
            // The trailing newline after the closing brace makes the output of nested objects line
            // up one per line.
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serialization goes through Newtonsoft.Json. The StringEnumConverter on each enum
            // writes the EnumMember names such as "natural_person". A Status or Type of 0 has no
            // member name, so the converter writes the number instead.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns any other runtime type into null, so Equals(object) returns false
            // for it instead of throwing.
            return this.Equals(input as MasterClientFullContainer);
        }

        /// <summary>
        /// Returns true if MasterClientFullContainer instances are equal
        /// </summary>
        /// <param name="input">Instance of MasterClientFullContainer to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MasterClientFullContainer input)
        {
            // A null argument, or anything that is not this type, is never equal. The object
            // overload sends non-matching types here as null through the as cast.
            if (input == null)
                return false;

            // Each clause first tries ==, which covers both-null and same-reference cases. Only
            // then does it call Equals on a non-null left side. A null on one side only makes that
            // clause false.
            return 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.ClientSince == input.ClientSince ||
                    (this.ClientSince != null &&
                    this.ClientSince.Equals(input.ClientSince))
                ) && 
                (
                    this.ClientTo == input.ClientTo ||
                    (this.ClientTo != null &&
                    this.ClientTo.Equals(input.ClientTo))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.DifferingName == input.DifferingName ||
                    (this.DifferingName != null &&
                    this.DifferingName.Equals(input.DifferingName))
                ) && 
                (
                    this.Number == input.Number ||
                    (this.Number != null &&
                    this.Number.Equals(input.Number))
                ) && 
                (
                    this.ConsultantNumber == input.ConsultantNumber ||
                    (this.ConsultantNumber != null &&
                    this.ConsultantNumber.Equals(input.ConsultantNumber))
                ) && 
                (
                    this.BusinessPartnerId == input.BusinessPartnerId ||
                    (this.BusinessPartnerId != null &&
                    this.BusinessPartnerId.Equals(input.BusinessPartnerId))
                ) && 
                (
                    this.Note == input.Note ||
                    (this.Note != null &&
                    this.Note.Equals(input.Note))
                ) && 
                (
                    this.LegalPersonId == input.LegalPersonId ||
                    (this.LegalPersonId != null &&
                    this.LegalPersonId.Equals(input.LegalPersonId))
                ) && 
                (
                    this.NaturalPersonId == input.NaturalPersonId ||
                    (this.NaturalPersonId != null &&
                    this.NaturalPersonId.Equals(input.NaturalPersonId))
                ) && 
                (
                    this.Status == input.Status ||
                    this.Status.Equals(input.Status)
                ) && 
                (
                    this.Timestamp == input.Timestamp ||
                    (this.Timestamp != null &&
                    this.Timestamp.Equals(input.Timestamp))
                ) && 
                (
                    this.Type == input.Type ||
                    this.Type.Equals(input.Type)
                ) && 
                (
                    this.IdentificationStatus == input.IdentificationStatus ||
                    (this.IdentificationStatus != null &&
                    this.IdentificationStatus.Equals(input.IdentificationStatus))
                ) && 
                (
                    this.IdentificationCheckedOn == input.IdentificationCheckedOn ||
                    (this.IdentificationCheckedOn != null &&
                    this.IdentificationCheckedOn.Equals(input.IdentificationCheckedOn))
                ) && 
                (
                    this.IdentificationComment == input.IdentificationComment ||
                    (this.IdentificationComment != null &&
                    this.IdentificationComment.Equals(input.IdentificationComment))
                ) && 
                (
                    this.RiskAssessmentDate == input.RiskAssessmentDate ||
                    (this.RiskAssessmentDate != null &&
                    this.RiskAssessmentDate.Equals(input.RiskAssessmentDate))
                ) && 
                (
                    this.RiskAssessmentReason == input.RiskAssessmentReason ||
                    (this.RiskAssessmentReason != null &&
                    this.RiskAssessmentReason.Equals(input.RiskAssessmentReason))
                ) && 
                (
                    this.RiskAssessment == input.RiskAssessment ||
                    (this.RiskAssessment != null &&
                    this.RiskAssessment.Equals(input.RiskAssessment))
                ) && 
                (
                    this.TransparencyRegisterComment == input.TransparencyRegisterComment ||
                    (this.TransparencyRegisterComment != null &&
                    this.TransparencyRegisterComment.Equals(input.TransparencyRegisterComment))
                ) && 
                (
                    this.TransparencyRegisterCheckedOn == input.TransparencyRegisterCheckedOn ||
                    (this.TransparencyRegisterCheckedOn != null &&
                    this.TransparencyRegisterCheckedOn.Equals(input.TransparencyRegisterCheckedOn))
                ) && 
                (
                    this.TransparencyRegister == input.TransparencyRegister ||
                    (this.TransparencyRegister != null &&
                    this.TransparencyRegister.Equals(input.TransparencyRegister))
                ) && 
                (
                    this.EstoId == input.EstoId ||
                    (this.EstoId != null &&
                    this.EstoId.Equals(input.EstoId))
                ) && 
                (
                    this.InvoiceRecipients == input.InvoiceRecipients ||
                    this.InvoiceRecipients != null &&
                    input.InvoiceRecipients != null &&
                    this.InvoiceRecipients.SequenceEqual(input.InvoiceRecipients)
                ) && 
                (
                    this.CorrespondenceRecipient == input.CorrespondenceRecipient ||
                    (this.CorrespondenceRecipient != null &&
                    this.CorrespondenceRecipient.Equals(input.CorrespondenceRecipient))
                ) && 
                (
                    this.AccountHolderForBilling == input.AccountHolderForBilling ||
                    (this.AccountHolderForBilling != null &&
                    this.AccountHolderForBilling.Equals(input.AccountHolderForBilling))
                ) && 
                (
                    this.Addressees == input.Addressees ||
                    this.Addressees != null &&
                    input.Addressees != null &&
                    this.Addressees.SequenceEqual(input.Addressees)
                ) && 
                (
                    this.Marriages == input.Marriages ||
                    this.Marriages != null &&
                    input.Marriages != null &&
                    this.Marriages.SequenceEqual(input.Marriages)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiplying by 59 across about thirty fields overflows int quickly. Unchecked lets
            // it wrap silently instead of throwing when the project is built with overflow
            // checking on.
            unchecked // Overflow is fine, just wrap
            {
                // The seed 41 and multiplier 59 fold each present field in turn, so field order
                // matters. For example, with only Status = Active set, the value is 41 * 59 +
                // Active's hash. Adding or reordering a step changes every hash produced.
                int hashCode = 41;
                // A null field is skipped entirely rather than hashed as a constant. So an object
                // with only Id null and one with only ClientSince null can hash alike whenever the
                // remaining fields agree.
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.ClientSince != null)
                    hashCode = hashCode * 59 + this.ClientSince.GetHashCode();
                if (this.ClientTo != null)
                    hashCode = hashCode * 59 + this.ClientTo.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.DifferingName != null)
                    hashCode = hashCode * 59 + this.DifferingName.GetHashCode();
                if (this.Number != null)
                    hashCode = hashCode * 59 + this.Number.GetHashCode();
                if (this.ConsultantNumber != null)
                    hashCode = hashCode * 59 + this.ConsultantNumber.GetHashCode();
                if (this.BusinessPartnerId != null)
                    hashCode = hashCode * 59 + this.BusinessPartnerId.GetHashCode();
                if (this.Note != null)
                    hashCode = hashCode * 59 + this.Note.GetHashCode();
                if (this.LegalPersonId != null)
                    hashCode = hashCode * 59 + this.LegalPersonId.GetHashCode();
                if (this.NaturalPersonId != null)
                    hashCode = hashCode * 59 + this.NaturalPersonId.GetHashCode();
                // Status is a non-nullable enum, so it always adds to the hash with no null check.
                // A default-constructed instance holds 0, which is neither Active (1) nor Inactive
                // (2), yet it still hashes and compares like any other value.
                hashCode = hashCode * 59 + this.Status.GetHashCode();
                if (this.Timestamp != null)
                    hashCode = hashCode * 59 + this.Timestamp.GetHashCode();
                // Type is always folded in, like Status, since it cannot be null.
                hashCode = hashCode * 59 + this.Type.GetHashCode();
                if (this.IdentificationStatus != null)
                    hashCode = hashCode * 59 + this.IdentificationStatus.GetHashCode();
                if (this.IdentificationCheckedOn != null)
                    hashCode = hashCode * 59 + this.IdentificationCheckedOn.GetHashCode();
                if (this.IdentificationComment != null)
                    hashCode = hashCode * 59 + this.IdentificationComment.GetHashCode();
                if (this.RiskAssessmentDate != null)
                    hashCode = hashCode * 59 + this.RiskAssessmentDate.GetHashCode();
                if (this.RiskAssessmentReason != null)
                    hashCode = hashCode * 59 + this.RiskAssessmentReason.GetHashCode();
                if (this.RiskAssessment != null)
                    hashCode = hashCode * 59 + this.RiskAssessment.GetHashCode();
                if (this.TransparencyRegisterComment != null)
                    hashCode = hashCode * 59 + this.TransparencyRegisterComment.GetHashCode();
                if (this.TransparencyRegisterCheckedOn != null)
                    hashCode = hashCode * 59 + this.TransparencyRegisterCheckedOn.GetHashCode();
                if (this.TransparencyRegister != null)
                    hashCode = hashCode * 59 + this.TransparencyRegister.GetHashCode();
                if (this.EstoId != null)
                    hashCode = hashCode * 59 + this.EstoId.GetHashCode();
                // This takes a hash built from the list's elements, not the list's own GetHashCode.
                if (this.InvoiceRecipients != null)
                    hashCode = hashCode * 59 + ListHashCode(this.InvoiceRecipients);
                if (this.CorrespondenceRecipient != null)
                    hashCode = hashCode * 59 + this.CorrespondenceRecipient.GetHashCode();
                if (this.AccountHolderForBilling != null)
                    hashCode = hashCode * 59 + this.AccountHolderForBilling.GetHashCode();
                // Addressees is hashed by its elements, like InvoiceRecipients.
                if (this.Addressees != null)
                    hashCode = hashCode * 59 + ListHashCode(this.Addressees);
                // Marriages is hashed by its elements, like InvoiceRecipients.
                if (this.Marriages != null)
                    hashCode = hashCode * 59 + ListHashCode(this.Marriages);
                // Two objects that are equal produce the same value only when every field's own
                // hash agrees with that field's equality comparison above.
                return hashCode;
            }
        }

        internal static int ListHashCode<T>(List<T> list)
        {
            unchecked
            {
                int hash = 41;
                foreach (T item in list)
                    hash = hash * 59 + (item == null ? 0 : item.GetHashCode());
                return hash;
            }
        }
    }
}
