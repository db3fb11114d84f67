/*
 * Mirrors the JSON of one version 2.0 DMS document. Every member is a nullable value or a
 * reference bound to a snake_case key with EmitDefaultValue false, so on output any member left
 * null is dropped and only the set fields are written. Nested members such as State, Order,
 * Register, User and StructureItems carry their own data contracts and are written as objects or
 * arrays inside the document. When an answer is read, keys the server leaves out stay null.
 */
using System.Runtime.Serialization;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// A document of the DMS REST API v2.0 (GET/POST /datev/api/dms/v2/documents).
    /// </summary>
    [DataContract]
    internal class DocumentV200
    {
        /// <summary>
        /// Null and absent are the same on output, but an empty list is not the default value, so
        /// it is written as an empty array.
        /// </summary>
        [DataMember(Name = "acknowledge_by", EmitDefaultValue = false)]
        public List<AcknowledgementUser> AcknowledgeBy { get; set; }

        /// <summary>
        /// Amount uses decimal, so its value is held exactly. Only null counts as the default of a
        /// nullable, so an amount of 0 is still written.
        /// </summary>
        [DataMember(Name = "amount", EmitDefaultValue = false)]
        public decimal? Amount { get; set; }

        [DataMember(Name = "application", EmitDefaultValue = false)]
        public string Application { get; set; }

        [DataMember(Name = "case_number", EmitDefaultValue = false)]
        public int? CaseNumber { get; set; }

        /// <summary>
        /// Date-time members are nullable, so null means "not sent" and keeps the key out of the
        /// body.
        /// </summary>
        [DataMember(Name = "change_date_time", EmitDefaultValue = false)]
        public DateTime? ChangeDateTime { get; set; }

        /// <summary>
        /// Each bool? has three states: null is omitted, while false and true are both written.
        /// </summary>
        [DataMember(Name = "checked_out", EmitDefaultValue = false)]
        public bool? CheckedOut { get; set; }

        /// <summary>
        /// The JSON key is "class". Its type, ModelClass, has an id-only constructor for referring
        /// to a class by number.
        /// </summary>
        [DataMember(Name = "class", EmitDefaultValue = false)]
        public ModelClass _Class { get; set; }

        [DataMember(Name = "correspondence_partner_guid", EmitDefaultValue = false)]
        public string CorrespondencePartnerGuid { get; set; }

        [DataMember(Name = "correspondence_partner_firm_number", EmitDefaultValue = false)]
        public int? CorrespondencePartnerFirmNumber { get; set; }

        /// <summary>
        /// CostQuantity is a binary float, so a value such as 0.1 is held approximately, unlike the
        /// decimal Amount.
        /// </summary>
        [DataMember(Name = "cost_quantity", EmitDefaultValue = false)]
        public float? CostQuantity { get; set; }

        [DataMember(Name = "cost_date", EmitDefaultValue = false)]
        public DateTime? CostDate { get; set; }

        [DataMember(Name = "cost_number1", EmitDefaultValue = false)]
        public string CostNumber1 { get; set; }

        [DataMember(Name = "cost_number2", EmitDefaultValue = false)]
        public string CostNumber2 { get; set; }

        [DataMember(Name = "create_date_time", EmitDefaultValue = false)]
        public DateTime? CreateDateTime { get; set; }

        [DataMember(Name = "creation_user", EmitDefaultValue = false)]
        public AllOfDocumentCreationUser CreationUser { get; set; }

        [DataMember(Name = "deletion_date", EmitDefaultValue = false)]
        public DateTime? DeletionDate { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "domain", EmitDefaultValue = false)]
        public DocumentDomain Domain { get; set; }

        [DataMember(Name = "employee", EmitDefaultValue = false)]
        public Employee Employee { get; set; }

        [DataMember(Name = "export_date_time", EmitDefaultValue = false)]
        public DateTime? ExportDateTime { get; set; }

        [DataMember(Name = "extensions", EmitDefaultValue = false)]
        public string Extensions { get; set; }

        [DataMember(Name = "folder", EmitDefaultValue = false)]
        public DocumentFolder Folder { get; set; }

        [DataMember(Name = "is_binder", EmitDefaultValue = false)]
        public bool? IsBinder { get; set; }

        [DataMember(Name = "is_shared", EmitDefaultValue = false)]
        public bool? IsShared { get; set; }

        [DataMember(Name = "import_date_time", EmitDefaultValue = false)]
        public DateTime? ImportDateTime { get; set; }

        [DataMember(Name = "inbox", EmitDefaultValue = false)]
        public bool? Inbox { get; set; }

        [DataMember(Name = "inbox_date", EmitDefaultValue = false)]
        public DateTime? InboxDate { get; set; }

        /// <summary>
        /// The ten individual properties come in typed pairs: 1 to 4 are strings, 5 and 6 decimals,
        /// 7 and 8 booleans, and 9 and 10 date-times. A value must go into a slot of its own type.
        /// </summary>
        [DataMember(Name = "individual_property1", EmitDefaultValue = false)]
        public string IndividualProperty1 { get; set; }

        [DataMember(Name = "individual_property2", EmitDefaultValue = false)]
        public string IndividualProperty2 { get; set; }

        [DataMember(Name = "individual_property3", EmitDefaultValue = false)]
        public string IndividualProperty3 { get; set; }

        [DataMember(Name = "individual_property4", EmitDefaultValue = false)]
        public string IndividualProperty4 { get; set; }

        [DataMember(Name = "individual_property5", EmitDefaultValue = false)]
        public decimal? IndividualProperty5 { get; set; }

        [DataMember(Name = "individual_property6", EmitDefaultValue = false)]
        public decimal? IndividualProperty6 { get; set; }

        [DataMember(Name = "individual_property7", EmitDefaultValue = false)]
        public bool? IndividualProperty7 { get; set; }

        [DataMember(Name = "individual_property8", EmitDefaultValue = false)]
        public bool? IndividualProperty8 { get; set; }

        [DataMember(Name = "individual_property9", EmitDefaultValue = false)]
        public DateTime? IndividualProperty9 { get; set; }

        [DataMember(Name = "individual_property10", EmitDefaultValue = false)]
        public DateTime? IndividualProperty10 { get; set; }

        /// <summary>
        /// Both individual references share the DocumentIndividualReference type and are written as
        /// nested objects.
        /// </summary>
        [DataMember(Name = "individual_reference1", EmitDefaultValue = false)]
        public DocumentIndividualReference IndividualReference1 { get; set; }

        [DataMember(Name = "individual_reference2", EmitDefaultValue = false)]
        public DocumentIndividualReference IndividualReference2 { get; set; }

        [DataMember(Name = "keywords", EmitDefaultValue = false)]
        public string Keywords { get; set; }

        [DataMember(Name = "month", EmitDefaultValue = false)]
        public int? Month { get; set; }

        [DataMember(Name = "more_years", EmitDefaultValue = false)]
        public string MoreYears { get; set; }

        [DataMember(Name = "note", EmitDefaultValue = false)]
        public Note Note { get; set; }

        /// <summary>
        /// Number and CaseNumber are separate int? members with their own keys, "number" and
        /// "case_number".
        /// </summary>
        [DataMember(Name = "number", EmitDefaultValue = false)]
        public int? Number { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public Order Order { get; set; }

        /// <summary>
        /// Inbox and Outbox each pair a flag with a date member, and Outbox adds OutboxParked. Each
        /// of the five is sent or dropped on its own.
        /// </summary>
        [DataMember(Name = "outbox", EmitDefaultValue = false)]
        public bool? Outbox { get; set; }

        [DataMember(Name = "outbox_date", EmitDefaultValue = false)]
        public DateTime? OutboxDate { get; set; }

        [DataMember(Name = "outbox_parked", EmitDefaultValue = false)]
        public bool? OutboxParked { get; set; }

        [DataMember(Name = "priority", EmitDefaultValue = false)]
        public int? Priority { get; set; }

        [DataMember(Name = "property_template", EmitDefaultValue = false)]
        public DocumentPropertyTemplates PropertyTemplate { get; set; }

        /// <summary>
        /// Bound to "read_only"; the member name is used as it stands.
        /// </summary>
        [DataMember(Name = "read_only", EmitDefaultValue = false)]
        public bool? _ReadOnly { get; set; }

        [DataMember(Name = "receipt_date", EmitDefaultValue = false)]
        public DateTime? ReceiptDate { get; set; }

        [DataMember(Name = "receipt_number", EmitDefaultValue = false)]
        public string ReceiptNumber { get; set; }

        [DataMember(Name = "reference_file", EmitDefaultValue = false)]
        public bool? ReferenceFile { get; set; }

        [DataMember(Name = "register", EmitDefaultValue = false)]
        public Register Register { get; set; }

        [DataMember(Name = "revision_user", EmitDefaultValue = false)]
        public AllOfDocumentRevisionUser RevisionUser { get; set; }

        [DataMember(Name = "secure_area", EmitDefaultValue = false)]
        public SecureArea SecureArea { get; set; }

        /// <summary>
        /// DocumentStateV200 carries a string id, unlike the int ids of ModelClass and Register.
        /// </summary>
        [DataMember(Name = "state", EmitDefaultValue = false)]
        public DocumentStateV200 State { get; set; }

        /// <summary>
        /// Each StructureItemV200 places itself through Counter and ParentCounter and can point to
        /// an uploaded file through DocumentFileId.
        /// </summary>
        [DataMember(Name = "structure_items", EmitDefaultValue = false)]
        public List<StructureItemV200> StructureItems { get; set; }

        [DataMember(Name = "user", EmitDefaultValue = false)]
        public User User { get; set; }

        [DataMember(Name = "year", EmitDefaultValue = false)]
        public int? Year { get; set; }

        /// <summary>
        /// A document built without an id leaves this Guid? null, so "id" is left out of the body.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }
    }
}
