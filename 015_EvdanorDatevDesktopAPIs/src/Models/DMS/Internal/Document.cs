/*
 * Holds one document record as a set of mutable, nullable properties, together with value-based
 * equality, hashing, a readable text dump, JSON output and maximum-length checks on a few string
 * members. An instance is filled either through the constructor, whose arguments are all optional
 * and default to null, or by a serializer that maps the snake_case DataMember names onto the
 * properties; nothing is validated at that point. Equals and GetHashCode walk the same members in
 * the same order and read the current values. Length rules run only when
 * IValidatableObject.Validate is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Represents a Document in the DMS system.
    /// </summary>
    [DataContract]
    internal class Document : IEquatable<Document>, IValidatableObject
    {
        /// <summary>
        /// Gets or sets the Amount.
        /// </summary>
        [DataMember(Name = "amount", EmitDefaultValue = false)]
        public decimal? Amount { get; set; }

        /// <summary>
        /// Gets or sets the Application.
        /// </summary>
        [DataMember(Name = "application", EmitDefaultValue = false)]
        public string Application { get; set; }

        /// <summary>
        /// Gets or sets the CaseNumber.
        /// </summary>
        [DataMember(Name = "case_number", EmitDefaultValue = false)]
        public int? CaseNumber { get; set; }

        /// <summary>
        /// Gets or sets the ChangeDateTime.
        /// </summary>
        [DataMember(Name = "change_date_time", EmitDefaultValue = false)]
        public DateTime? ChangeDateTime { get; set; }


        /// <summary>
        /// Gets or sets the CheckedOut.
        /// </summary>
        [DataMember(Name = "checked_out", EmitDefaultValue = false)]
        public bool? CheckedOut { get; set; }

        /// <summary>
        /// Gets or sets the Class.
        /// </summary>
        [DataMember(Name = "class", EmitDefaultValue = false)]
        public Class Class { get; set; }

        /// <summary>
        /// Gets or sets the CorrespondencePartnerGuid.
        /// </summary>
        [DataMember(Name = "correspondence_partner_guid", EmitDefaultValue = false)]
        public string CorrespondencePartnerGuid { get; set; }


        /// <summary>
        /// Gets or sets the CorrespondencePartnerFirmNumber.
        /// </summary>
        [DataMember(Name = "correspondence_partner_firm_number", EmitDefaultValue = false)]
        public int? CorrespondencePartnerFirmNumber { get; set; }


        /// <summary>
        /// Gets or sets the CostAmount.
        /// </summary>
        [DataMember(Name = "cost_amount", EmitDefaultValue = false)]
        public float? CostAmount { get; set; }


        /// <summary>
        /// Gets or sets the CostDate.
        /// </summary>
        [DataMember(Name = "cost_date", EmitDefaultValue = false)]
        public DateTime? CostDate { get; set; }

        /// <summary>
        /// Gets or sets the Cost1Nr. 
        /// </summary>
        [DataMember(Name = "cost1_nr", EmitDefaultValue = false)]
        public string Cost1Nr { get; set; }

        /// <summary>
        /// Gets or sets the Cost2Nr.
        /// </summary>
        [DataMember(Name = "cost2_nr", EmitDefaultValue = false)]
        public string Cost2Nr { get; set; }

        /// <summary>
        /// Gets or sets the CreateDateTime.
        /// </summary>
        [DataMember(Name = "create_date_time", EmitDefaultValue = false)]
        public DateTime? CreateDateTime { get; set; }

        /// <summary>
        /// Gets or sets the CreationUser.
        /// </summary>
        [DataMember(Name = "creation_user", EmitDefaultValue = false)]
        public User CreationUser { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Domain.
        /// </summary>
        [DataMember(Name = "domain", EmitDefaultValue = false)]
        public DocumentDomain Domain { get; set; }

        /// <summary>
        /// Gets or sets the EmployeeNr.
        /// </summary>
        [DataMember(Name = "employee_nr", EmitDefaultValue = false)]
        public int? EmployeeNr { get; set; }


        /// <summary>
        /// Gets or sets the ExportDateTime.
        /// </summary>
        [DataMember(Name = "export_date_time", EmitDefaultValue = false)]
        public DateTime? ExportDateTime { get; set; }

        /// <summary>
        /// Gets or sets the Extensions.
        /// </summary>
        [DataMember(Name = "extensions", EmitDefaultValue = false)]
        public string Extensions { get; set; }

        /// <summary>
        /// Gets or sets the Folder.
        /// </summary>
        [DataMember(Name = "folder", EmitDefaultValue = false)]
        public DocumentFolder Folder { get; set; }

        /// <summary>
        /// Gets or sets the IsVorgangsmappe.
        /// </summary>
        [DataMember(Name = "is_vorgangsmappe", EmitDefaultValue = false)]
        public bool? IsVorgangsmappe { get; set; }


        /// <summary>
        /// Gets or sets the ImportDateTime.
        /// </summary>
        [DataMember(Name = "import_date_time", EmitDefaultValue = false)]
        public DateTime? ImportDateTime { get; set; }


        /// <summary>
        /// Gets or sets the Inbox.
        /// </summary>
        [DataMember(Name = "inbox", EmitDefaultValue = false)]
        public bool? Inbox { get; set; }


        /// <summary>
        /// Gets or sets the InboxDate.
        /// </summary>
        [DataMember(Name = "inbox_date", EmitDefaultValue = false)]
        public DateTime? InboxDate { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty1.
        /// </summary>
        [DataMember(Name = "individual_property1", EmitDefaultValue = false)]
        public string IndividualProperty1 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty2.
        /// </summary>
        [DataMember(Name = "individual_property2", EmitDefaultValue = false)]
        public string IndividualProperty2 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty3.
        /// </summary>
        [DataMember(Name = "individual_property3", EmitDefaultValue = false)]
        public string IndividualProperty3 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty4.
        /// </summary>
        [DataMember(Name = "individual_property4", EmitDefaultValue = false)]
        public string IndividualProperty4 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty5.
        /// </summary>
        [DataMember(Name = "individual_property5", EmitDefaultValue = false)]
        public decimal? IndividualProperty5 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty6.
        /// </summary>
        [DataMember(Name = "individual_property6", EmitDefaultValue = false)]
        public decimal? IndividualProperty6 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty7.
        /// </summary>
        [DataMember(Name = "individual_property7", EmitDefaultValue = false)]
        public bool? IndividualProperty7 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty8.
        /// </summary>
        [DataMember(Name = "individual_property8", EmitDefaultValue = false)]
        public bool? IndividualProperty8 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty9.
        /// </summary>
        [DataMember(Name = "individual_property9", EmitDefaultValue = false)]
        public DateTime? IndividualProperty9 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualProperty10.
        /// </summary>
        [DataMember(Name = "individual_property10", EmitDefaultValue = false)]
        public DateTime? IndividualProperty10 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualReference1.
        /// </summary>
        [DataMember(Name = "individual_reference1", EmitDefaultValue = false)]
        public DocumentIndividualReference IndividualReference1 { get; set; }

        /// <summary>
        /// Gets or sets the IndividualReference2.
        /// </summary>
        [DataMember(Name = "individual_reference2", EmitDefaultValue = false)]
        public DocumentIndividualReference IndividualReference2 { get; set; }

        /// <summary>
        /// Gets or sets the Keywords.
        /// </summary>
        [DataMember(Name = "keywords", EmitDefaultValue = false)]
        public string Keywords { get; set; }

        /// <summary>
        /// Gets or sets the Month.
        /// </summary>
        [DataMember(Name = "month", EmitDefaultValue = false)]
        public int? Month { get; set; }

        /// <summary>
        /// Gets or sets the MoreYears.
        /// </summary>
        [DataMember(Name = "more_years", EmitDefaultValue = false)]
        public string MoreYears { get; set; }

        /// <summary>
        /// Gets or sets the NoteNetto.
        /// </summary>
        [DataMember(Name = "note_netto", EmitDefaultValue = false)]
        public string NoteNetto { get; set; }

        /// <summary>
        /// Gets or sets the Number.
        /// </summary>
        [DataMember(Name = "number", EmitDefaultValue = false)]
        public int? Number { get; set; }


        /// <summary>
        /// Gets or sets the Order.
        /// </summary>
        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }

        /// <summary>
        /// Gets or sets the OrderYear.
        /// </summary>
        [DataMember(Name = "order_year", EmitDefaultValue = false)]
        public int? OrderYear { get; set; }

        /// <summary>
        /// Gets or sets the Outbox.
        /// </summary>
        [DataMember(Name = "outbox", EmitDefaultValue = false)]
        public bool? Outbox { get; set; }


        /// <summary>
        /// Gets or sets the OutboxDate.
        /// </summary>
        [DataMember(Name = "outbox_date", EmitDefaultValue = false)]
        public DateTime? OutboxDate { get; set; }

        /// <summary>
        /// Gets or sets the OutboxParked.
        /// </summary>
        [DataMember(Name = "outbox_parked", EmitDefaultValue = false)]
        public bool? OutboxParked { get; set; }

        /// <summary>
        /// Gets or sets the Priority.
        /// </summary>
        [DataMember(Name = "priority", EmitDefaultValue = false)]
        public int? Priority { get; set; }

        /// <summary>
        /// Gets or sets the ReadOnly.
        /// </summary>
        [DataMember(Name = "read_only", EmitDefaultValue = false)]
        public bool? ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the ReceiptDate.
        /// </summary>
        [DataMember(Name = "receipt_date", EmitDefaultValue = false)]
        public DateTime? ReceiptDate { get; set; }

        /// <summary>
        /// Gets or sets the ReceiptNumber.
        /// </summary>
        [DataMember(Name = "receipt_number", EmitDefaultValue = false)]
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the ReferenceFile.
        /// </summary>
        [DataMember(Name = "reference_file", EmitDefaultValue = false)]
        public bool? ReferenceFile { get; set; }

        /// <summary>
        /// Gets or sets the Register.
        /// </summary>
        [DataMember(Name = "register", EmitDefaultValue = false)]
        public Register Register { get; set; }

        /// <summary>
        /// Gets or sets the RevisionUser.
        /// </summary>
        [DataMember(Name = "revision_user", EmitDefaultValue = false)]
        public User RevisionUser { get; set; }

        /// <summary>
        /// Gets or sets the ShowNote.
        /// </summary>
        [DataMember(Name = "show_note", EmitDefaultValue = false)]
        public bool? ShowNote { get; set; }

        /// <summary>
        /// Gets or sets the StateId.
        /// </summary>
        [DataMember(Name = "state_id", EmitDefaultValue = false)]
        public int? StateId { get; set; }

        /// <summary>
        /// Gets or sets the User.
        /// </summary>
        [DataMember(Name = "user", EmitDefaultValue = false)]
        public User User { get; set; }

        /// <summary>
        /// Gets or sets the Year.
        /// </summary>
        [DataMember(Name = "year", EmitDefaultValue = false)]
        public int? Year { get; set; }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Document" /> class.
        /// </summary>
        /// <param name="amount">amount.</param>
        /// <param name="application">application.</param>
        /// <param name="caseNumber">caseNumber.</param>
        /// <param name="changeDateTime">changeDateTime.</param>
        /// <param name="checkedOut">checkedOut.</param>
        /// <param name="_class">_class.</param>
        /// <param name="correspondencePartnerGuid">correspondencePartnerGuid.</param>
        /// <param name="correspondencePartnerFirmNumber">correspondencePartnerFirmNumber.</param>
        /// <param name="costAmount">costAmount.</param>
        /// <param name="costDate">costDate.</param>
        /// <param name="cost1Nr">cost1Nr.</param>
        /// <param name="cost2Nr">cost2Nr.</param>
        /// <param name="createDateTime">createDateTime.</param>
        /// <param name="creationUser">creationUser.</param>
        /// <param name="description">description.</param>
        /// <param name="domain">domain.</param>
        /// <param name="employeeNr">employeeNr.</param>
        /// <param name="exportDateTime">exportDateTime.</param>
        /// <param name="extensions">extensions.</param>
        /// <param name="folder">folder.</param>
        /// <param name="isVorgangsmappe">isVorgangsmappe.</param>
        /// <param name="importDateTime">importDateTime.</param>
        /// <param name="inbox">inbox.</param>
        /// <param name="inboxDate">inboxDate.</param>
        /// <param name="individualProperty1">individualProperty1.</param>
        /// <param name="individualProperty2">individualProperty2.</param>
        /// <param name="individualProperty3">individualProperty3.</param>
        /// <param name="individualProperty4">individualProperty4.</param>
        /// <param name="individualProperty5">individualProperty5.</param>
        /// <param name="individualProperty6">individualProperty6.</param>
        /// <param name="individualProperty7">individualProperty7.</param>
        /// <param name="individualProperty8">individualProperty8.</param>
        /// <param name="individualProperty9">individualProperty9.</param>
        /// <param name="individualProperty10">individualProperty10.</param>
        /// <param name="individualReference1">individualReference1.</param>
        /// <param name="individualReference2">individualReference2.</param>
        /// <param name="keywords">keywords.</param>
        /// <param name="month">month.</param>
        /// <param name="moreYears">moreYears.</param>
        /// <param name="noteNetto">noteNetto.</param>
        /// <param name="number">number.</param>
        /// <param name="order">order.</param>
        /// <param name="orderYear">orderYear.</param>
        /// <param name="outbox">outbox.</param>
        /// <param name="outboxDate">outboxDate.</param>
        /// <param name="outboxParked">outboxParked.</param>
        /// <param name="priority">priority.</param>
        /// <param name="readOnly">readOnly.</param>
        /// <param name="receiptDate">receiptDate.</param>
        /// <param name="receiptNumber">receiptNumber.</param>
        /// <param name="referenceFile">referenceFile.</param>
        /// <param name="register">register.</param>
        /// <param name="revisionUser">revisionUser.</param>
        /// <param name="showNote">showNote.</param>
        /// <param name="stateId">stateId.</param>
        /// <param name="user">user.</param>
        /// <param name="year">year.</param>
        /// <param name="id">id.</param>
        public Document(decimal? amount = default, string application = default, int? caseNumber = default, DateTime? changeDateTime = default, bool? checkedOut = default, Class _class = default, string correspondencePartnerGuid = default, int? correspondencePartnerFirmNumber = default, float? costAmount = default, DateTime? costDate = default, string cost1Nr = default, string cost2Nr = default, DateTime? createDateTime = default, User creationUser = default, string description = default, DocumentDomain domain = default, int? employeeNr = default, DateTime? exportDateTime = default, string extensions = default, DocumentFolder folder = default, bool? isVorgangsmappe = default, DateTime? importDateTime = default, bool? inbox = default, DateTime? inboxDate = default, string individualProperty1 = default, string individualProperty2 = default, string individualProperty3 = default, string individualProperty4 = default, decimal? individualProperty5 = default, decimal? individualProperty6 = default, bool? individualProperty7 = default, bool? individualProperty8 = default, DateTime? individualProperty9 = default, DateTime? individualProperty10 = default, DocumentIndividualReference individualReference1 = default, DocumentIndividualReference individualReference2 = default, string keywords = default, int? month = default, string moreYears = default, string noteNetto = default, int? number = default, int? order = default, int? orderYear = default, bool? outbox = default, DateTime? outboxDate = default, bool? outboxParked = default, int? priority = default, bool? readOnly = default, DateTime? receiptDate = default, string receiptNumber = default, bool? referenceFile = default, Register register = default, User revisionUser = default, bool? showNote = default, int? stateId = default, User user = default, int? year = default, Guid? id = default)
        {
            // Each argument is assigned to its property as given, with no checks. A 300-character
            // description is accepted here and only shows up as a ValidationResult once Validate
            // is enumerated. An omitted argument leaves its property null, and ToJson later leaves
            // such properties out.
            Amount = amount;
            Application = application;
            // CaseNumber, like the other int? members, takes any int, including 0 or negative
            // values. A 0 is kept and serialized, since the default for int? is null rather than
            // 0.
            CaseNumber = caseNumber;
            // ChangeDateTime is stored with whatever DateTimeKind it carries. Equals later ignores
            // the Kind, because DateTime equality compares ticks only, so a local value and a UTC
            // value with the same ticks count as equal.
            ChangeDateTime = changeDateTime;
            // CheckedOut is a three-state bool?. Null means not given and is omitted from JSON,
            // while an explicit false is still written, since only null is the default for bool?.
            CheckedOut = checkedOut;
            // The parameter is named _class because class is a C# keyword; it sets the Class
            // property, which serializes under the name "class".
            Class = _class;
            // CorrespondencePartnerGuid is a plain string, not a Guid, so this class enforces no
            // format on it; the only rule is the 50-character limit in Validate.
            CorrespondencePartnerGuid = correspondencePartnerGuid;
            CorrespondencePartnerFirmNumber = correspondencePartnerFirmNumber;
            // CostAmount is the only float member, while Amount, IndividualProperty5 and
            // IndividualProperty6 are decimal. It therefore compares as an exact binary value in
            // Equals and can hold NaN, which the second Equals test treats as equal to NaN.
            CostAmount = costAmount;
            CostDate = costDate;
            // Cost1Nr and Cost2Nr accept any length here; Validate reports them only above 36
            // characters.
            Cost1Nr = cost1Nr;
            Cost2Nr = cost2Nr;
            CreateDateTime = createDateTime;
            // CreationUser, RevisionUser and User share one type but are separate properties. Each
            // is compared and hashed in its own position, so two Documents holding the same users
            // in swapped roles are compared role by role.
            CreationUser = creationUser;
            // Description and Keywords are limited to 255 characters in Validate, not here.
            Description = description;
            // Domain, Folder and Register are nested objects whose text, JSON form, equality and
            // hash come from their own types.
            Domain = domain;
            EmployeeNr = employeeNr;
            ExportDateTime = exportDateTime;
            Extensions = extensions;
            Folder = folder;
            IsVorgangsmappe = isVorgangsmappe;
            ImportDateTime = importDateTime;
            // Inbox and InboxDate are set independently, and nothing ties the date to the flag, so
            // an InboxDate may be given while Inbox stays null.
            Inbox = inbox;
            InboxDate = inboxDate;
            // IndividualProperty1 to 4 take strings, 5 and 6 take decimals, 7 and 8 take booleans,
            // and 9 and 10 take date-times. The slot number decides the type, so a value has to go
            // into a slot of matching type.
            IndividualProperty1 = individualProperty1;
            IndividualProperty2 = individualProperty2;
            IndividualProperty3 = individualProperty3;
            IndividualProperty4 = individualProperty4;
            IndividualProperty5 = individualProperty5;
            IndividualProperty6 = individualProperty6;
            IndividualProperty7 = individualProperty7;
            IndividualProperty8 = individualProperty8;
            IndividualProperty9 = individualProperty9;
            IndividualProperty10 = individualProperty10;
            // The two individual references are separate nested objects of the same type, each
            // compared and hashed through that type's own Equals and GetHashCode.
            IndividualReference1 = individualReference1;
            IndividualReference2 = individualReference2;
            Keywords = keywords;
            // Month and Year take any int. No range check happens here or in Validate, so 0 or 13
            // is stored and serialized as given.
            Month = month;
            // MoreYears is a string, not a number, and has no length rule in Validate.
            MoreYears = moreYears;
            NoteNetto = noteNetto;
            Number = number;
            Order = order;
            OrderYear = orderYear;
            // Outbox, OutboxDate and OutboxParked are three independent values; any combination of
            // set and null is stored as given.
            Outbox = outbox;
            OutboxDate = outboxDate;
            OutboxParked = outboxParked;
            Priority = priority;
            ReadOnly = readOnly;
            ReceiptDate = receiptDate;
            // ReceiptNumber accepts any length here; Validate reports it only above 36 characters.
            ReceiptNumber = receiptNumber;
            ReferenceFile = referenceFile;
            Register = register;
            RevisionUser = revisionUser;
            ShowNote = showNote;
            StateId = stateId;
            User = user;
            Year = year;
            // Id is assigned like any other member and nothing generates one. A Document built
            // without an id argument stays without an identifier, and its JSON has no "id" member.
            Id = id;
        }



        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line text that lists every property in declaration order, one "
            // Name: value" line each. Lines end with "\n" rather than Environment.NewLine, so the
            // line breaks do not depend on the platform.
            var sb = new StringBuilder();
            sb.Append("class Document {\n");
            // A null nullable boxes to null, and StringBuilder.Append(object) appends nothing for
            // null, so an unset Amount prints as "  Amount: " with an empty value. A set decimal
            // keeps its scale, so 1.0m prints "1.0" and 1.00m prints "1.00", although Equals
            // treats the two as equal.
            sb.Append("  Amount: ").Append(Amount).Append("\n");
            sb.Append("  Application: ").Append(Application).Append("\n");
            sb.Append("  CaseNumber: ").Append(CaseNumber).Append("\n");
            // DateTime values go through their default ToString, which follows the current
            // culture, so the same ChangeDateTime can print in different formats on machines with
            // different culture settings.
            sb.Append("  ChangeDateTime: ").Append(ChangeDateTime).Append("\n");
            sb.Append("  CheckedOut: ").Append(CheckedOut).Append("\n");
            // Class and the other nested objects are appended through their own ToString. A
            // multi-line text from such a type is inserted as it is, without extra indentation.
            sb.Append("  Class: ").Append(Class).Append("\n");
            sb.Append("  CorrespondencePartnerGuid: ").Append(CorrespondencePartnerGuid).Append("\n");
            sb.Append("  CorrespondencePartnerFirmNumber: ").Append(CorrespondencePartnerFirmNumber).Append("\n");
            // The float is also formatted with the current culture, so 1.5f prints as "1,5" under
            // a culture that uses a comma as the decimal separator.
            sb.Append("  CostAmount: ").Append(CostAmount).Append("\n");
            sb.Append("  CostDate: ").Append(CostDate).Append("\n");
            sb.Append("  Cost1Nr: ").Append(Cost1Nr).Append("\n");
            sb.Append("  Cost2Nr: ").Append(Cost2Nr).Append("\n");
            sb.Append("  CreateDateTime: ").Append(CreateDateTime).Append("\n");
            sb.Append("  CreationUser: ").Append(CreationUser).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  Domain: ").Append(Domain).Append("\n");
            sb.Append("  EmployeeNr: ").Append(EmployeeNr).Append("\n");
            sb.Append("  ExportDateTime: ").Append(ExportDateTime).Append("\n");
            sb.Append("  Extensions: ").Append(Extensions).Append("\n");
            sb.Append("  Folder: ").Append(Folder).Append("\n");
            sb.Append("  IsVorgangsmappe: ").Append(IsVorgangsmappe).Append("\n");
            sb.Append("  ImportDateTime: ").Append(ImportDateTime).Append("\n");
            // bool? values print as "True" or "False" when set and as an empty value when null, so
            // the three states of Inbox stay distinguishable in the output.
            sb.Append("  Inbox: ").Append(Inbox).Append("\n");
            sb.Append("  InboxDate: ").Append(InboxDate).Append("\n");
            // Individual properties are listed by slot number, whatever type each slot holds.
            sb.Append("  IndividualProperty1: ").Append(IndividualProperty1).Append("\n");
            sb.Append("  IndividualProperty2: ").Append(IndividualProperty2).Append("\n");
            sb.Append("  IndividualProperty3: ").Append(IndividualProperty3).Append("\n");
            sb.Append("  IndividualProperty4: ").Append(IndividualProperty4).Append("\n");
            sb.Append("  IndividualProperty5: ").Append(IndividualProperty5).Append("\n");
            sb.Append("  IndividualProperty6: ").Append(IndividualProperty6).Append("\n");
            sb.Append("  IndividualProperty7: ").Append(IndividualProperty7).Append("\n");
            sb.Append("  IndividualProperty8: ").Append(IndividualProperty8).Append("\n");
            sb.Append("  IndividualProperty9: ").Append(IndividualProperty9).Append("\n");
            sb.Append("  IndividualProperty10: ").Append(IndividualProperty10).Append("\n");
            sb.Append("  IndividualReference1: ").Append(IndividualReference1).Append("\n");
            sb.Append("  IndividualReference2: ").Append(IndividualReference2).Append("\n");
            sb.Append("  Keywords: ").Append(Keywords).Append("\n");
            sb.Append("  Month: ").Append(Month).Append("\n");
            sb.Append("  MoreYears: ").Append(MoreYears).Append("\n");
            sb.Append("  NoteNetto: ").Append(NoteNetto).Append("\n");
            sb.Append("  Number: ").Append(Number).Append("\n");
            sb.Append("  Order: ").Append(Order).Append("\n");
            sb.Append("  OrderYear: ").Append(OrderYear).Append("\n");
            sb.Append("  Outbox: ").Append(Outbox).Append("\n");
            sb.Append("  OutboxDate: ").Append(OutboxDate).Append("\n");
            sb.Append("  OutboxParked: ").Append(OutboxParked).Append("\n");
            sb.Append("  Priority: ").Append(Priority).Append("\n");
            sb.Append("  ReadOnly: ").Append(ReadOnly).Append("\n");
            sb.Append("  ReceiptDate: ").Append(ReceiptDate).Append("\n");
            sb.Append("  ReceiptNumber: ").Append(ReceiptNumber).Append("\n");
            sb.Append("  ReferenceFile: ").Append(ReferenceFile).Append("\n");
            sb.Append("  Register: ").Append(Register).Append("\n");
            sb.Append("  RevisionUser: ").Append(RevisionUser).Append("\n");
            sb.Append("  ShowNote: ").Append(ShowNote).Append("\n");
            sb.Append("  StateId: ").Append(StateId).Append("\n");
            // User, CreationUser and RevisionUser each get their own line, so the same User text
            // can appear up to three times.
            sb.Append("  User: ").Append(User).Append("\n");
            sb.Append("  Year: ").Append(Year).Append("\n");
            // A set Guid prints in its default hyphenated 32-digit form.
            sb.Append("  Id: ").Append(Id).Append("\n");
            // The closing brace is followed by a newline, so the returned text always ends with
            // "}\n", even when every property is null.
            sb.Append("}\n");
            // Nothing is cached, so each call reflects the property values at that moment.
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET honours the DataContract and DataMember attributes, so only DataMember
            // properties are written, under names such as "case_number", and EmitDefaultValue =
            // false drops every property that is null. A Document built with only month: 3
            // serializes to an object holding the single member "month": 3, and one built with no
            // arguments serializes to an empty object. Formatting.Indented puts each member on its
            // own line. The method is virtual, so a derived type may replace the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null both for null and for any object that is not a Document, so
            // comparing with a string or with null returns false through the typed overload
            // instead of throwing.
            return Equals(input as Document);
        }

        /// <summary>
        /// Returns true if Document instances are equal
        /// </summary>
        /// <param name="input">Instance of Document to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Document input)
        {
            // Document defines no == operator, so this is a reference check against null.
            if (input == null)
            {
                // Returning here, before any member is read, keeps the comparisons below from
                // dereferencing a null input and makes x.Equals(null) false for every Document x.
                return false;
            }
            // All member tests are joined with &&, so evaluation stops at the first member that
            // differs, in declaration order. In each test the == part succeeds when both sides are
            // null or, for nullable values and strings, when they hold equal values. Strings
            // compare ordinally and case-sensitively, so "Invoice" and "invoice" differ. For
            // nested objects == compares references unless their type defines otherwise, and the
            // second part then asks that type's Equals. That second part also matters for
            // CostAmount: float.NaN fails == but float.Equals treats NaN as equal to NaN.
            return
                    (
                        Amount == input.Amount ||
                        (Amount.HasValue && Amount.Equals(input.Amount))
                    )
                    &&
                    (
                        Application == input.Application ||
                        (Application != null &&
                        Application.Equals(input.Application))
                    )
                    &&
                    (
                        CaseNumber == input.CaseNumber ||
                        (CaseNumber.HasValue && CaseNumber.Equals(input.CaseNumber))
                    )
                    &&
                    (
                        ChangeDateTime == input.ChangeDateTime ||
                        (ChangeDateTime.HasValue && ChangeDateTime.Equals(input.ChangeDateTime))
                    )
                    &&
                    (
                        CheckedOut == input.CheckedOut ||
                        (CheckedOut.HasValue && CheckedOut.Equals(input.CheckedOut))
                    )
                    &&
                    (
                        Class == input.Class ||
                        (Class != null &&
                        Class.Equals(input.Class))
                    )
                    &&
                    (
                        CorrespondencePartnerGuid == input.CorrespondencePartnerGuid ||
                        (CorrespondencePartnerGuid != null &&
                        CorrespondencePartnerGuid.Equals(input.CorrespondencePartnerGuid))
                    )
                    &&
                    (
                        CorrespondencePartnerFirmNumber == input.CorrespondencePartnerFirmNumber ||
                        (CorrespondencePartnerFirmNumber.HasValue && CorrespondencePartnerFirmNumber.Equals(input.CorrespondencePartnerFirmNumber))
                    )
                    &&
                    (
                        CostAmount == input.CostAmount ||
                        (CostAmount.HasValue && CostAmount.Equals(input.CostAmount))
                    )
                    &&
                    (
                        CostDate == input.CostDate ||
                        (CostDate.HasValue && CostDate.Equals(input.CostDate))
                    )
                    &&
                    (
                        Cost1Nr == input.Cost1Nr ||
                        (Cost1Nr != null &&
                        Cost1Nr.Equals(input.Cost1Nr))
                    )
                    &&
                    (
                        Cost2Nr == input.Cost2Nr ||
                        (Cost2Nr != null &&
                        Cost2Nr.Equals(input.Cost2Nr))
                    )
                    &&
                    (
                        CreateDateTime == input.CreateDateTime ||
                        (CreateDateTime.HasValue && CreateDateTime.Equals(input.CreateDateTime))
                    )
                    &&
                    (
                        CreationUser == input.CreationUser ||
                        (CreationUser != null &&
                        CreationUser.Equals(input.CreationUser))
                    )
                    &&
                    (
                        Description == input.Description ||
                        (Description != null &&
                        Description.Equals(input.Description))
                    )
                    &&
                    (
                        Domain == input.Domain ||
                        (Domain != null &&
                        Domain.Equals(input.Domain))
                    )
                    &&
                    (
                        EmployeeNr == input.EmployeeNr ||
                        (EmployeeNr.HasValue && EmployeeNr.Equals(input.EmployeeNr))
                    )
                    &&
                    (
                        ExportDateTime == input.ExportDateTime ||
                        (ExportDateTime.HasValue && ExportDateTime.Equals(input.ExportDateTime))
                    )
                    &&
                    (
                        Extensions == input.Extensions ||
                        (Extensions != null &&
                        Extensions.Equals(input.Extensions))
                    )
                    &&
                    (
                        Folder == input.Folder ||
                        (Folder != null &&
                        Folder.Equals(input.Folder))
                    )
                    &&
                    (
                        IsVorgangsmappe == input.IsVorgangsmappe ||
                        (IsVorgangsmappe.HasValue && IsVorgangsmappe.Equals(input.IsVorgangsmappe))
                    )
                    &&
                    (
                        ImportDateTime == input.ImportDateTime ||
                        (ImportDateTime.HasValue && ImportDateTime.Equals(input.ImportDateTime))
                    )
                    &&
                    (
                        Inbox == input.Inbox ||
                        (Inbox.HasValue && Inbox.Equals(input.Inbox))
                    )
                    &&
                    (
                        InboxDate == input.InboxDate ||
                        (InboxDate.HasValue && InboxDate.Equals(input.InboxDate))
                    )
                    &&
                    (
                        IndividualProperty1 == input.IndividualProperty1 ||
                        (IndividualProperty1 != null &&
                        IndividualProperty1.Equals(input.IndividualProperty1))
                    )
                    &&
                    (
                        IndividualProperty2 == input.IndividualProperty2 ||
                        (IndividualProperty2 != null &&
                        IndividualProperty2.Equals(input.IndividualProperty2))
                    )
                    &&
                    (
                        IndividualProperty3 == input.IndividualProperty3 ||
                        (IndividualProperty3 != null &&
                        IndividualProperty3.Equals(input.IndividualProperty3))
                    )
                    &&
                    (
                        IndividualProperty4 == input.IndividualProperty4 ||
                        (IndividualProperty4 != null &&
                        IndividualProperty4.Equals(input.IndividualProperty4))
                    )
                    &&
                    (
                        IndividualProperty5 == input.IndividualProperty5 ||
                        (IndividualProperty5.HasValue && IndividualProperty5.Equals(input.IndividualProperty5))
                    )
                    &&
                    (
                        IndividualProperty6 == input.IndividualProperty6 ||
                        (IndividualProperty6.HasValue && IndividualProperty6.Equals(input.IndividualProperty6))
                    )
                    &&
                    (
                        IndividualProperty7 == input.IndividualProperty7 ||
                        (IndividualProperty7.HasValue && IndividualProperty7.Equals(input.IndividualProperty7))
                    )
                    &&
                    (
                        IndividualProperty8 == input.IndividualProperty8 ||
                        (IndividualProperty8.HasValue && IndividualProperty8.Equals(input.IndividualProperty8))
                    )
                    &&
                    (
                        IndividualProperty9 == input.IndividualProperty9 ||
                        (IndividualProperty9.HasValue && IndividualProperty9.Equals(input.IndividualProperty9))
                    )
                    &&
                    (
                        IndividualProperty10 == input.IndividualProperty10 ||
                        (IndividualProperty10.HasValue && IndividualProperty10.Equals(input.IndividualProperty10))
                    )
                    &&
                    (
                        IndividualReference1 == input.IndividualReference1 ||
                        (IndividualReference1 != null &&
                        IndividualReference1.Equals(input.IndividualReference1))
                    )
                    &&
                    (
                        IndividualReference2 == input.IndividualReference2 ||
                        (IndividualReference2 != null &&
                        IndividualReference2.Equals(input.IndividualReference2))
                    )
                    &&
                    (
                        Keywords == input.Keywords ||
                        (Keywords != null &&
                        Keywords.Equals(input.Keywords))
                    )
                    &&
                    (
                        Month == input.Month ||
                        (Month.HasValue && Month.Equals(input.Month))
                    )
                    &&
                    (
                        MoreYears == input.MoreYears ||
                        (MoreYears != null &&
                        MoreYears.Equals(input.MoreYears))
                    )
                    &&
                    (
                        NoteNetto == input.NoteNetto ||
                        (NoteNetto != null &&
                        NoteNetto.Equals(input.NoteNetto))
                    )
                    &&
                    (
                        Number == input.Number ||
                        (Number.HasValue && Number.Equals(input.Number))
                    )
                    &&
                    (
                        Order == input.Order ||
                        (Order.HasValue && Order.Equals(input.Order))
                    )
                    &&
                    (
                        OrderYear == input.OrderYear ||
                        (OrderYear.HasValue && OrderYear.Equals(input.OrderYear))
                    )
                    &&
                    (
                        Outbox == input.Outbox ||
                        (Outbox.HasValue && Outbox.Equals(input.Outbox))
                    )
                    &&
                    (
                        OutboxDate == input.OutboxDate ||
                        (OutboxDate.HasValue && OutboxDate.Equals(input.OutboxDate))
                    )
                    &&
                    (
                        OutboxParked == input.OutboxParked ||
                        (OutboxParked.HasValue && OutboxParked.Equals(input.OutboxParked))
                    )
                    &&
                    (
                        Priority == input.Priority ||
                        (Priority.HasValue && Priority.Equals(input.Priority))
                    )
                    &&
                    (
                        ReadOnly == input.ReadOnly ||
                        (ReadOnly.HasValue && ReadOnly.Equals(input.ReadOnly))
                    )
                    &&
                    (
                        ReceiptDate == input.ReceiptDate ||
                        (ReceiptDate.HasValue && ReceiptDate.Equals(input.ReceiptDate))
                    )
                    &&
                    (
                        ReceiptNumber == input.ReceiptNumber ||
                        (ReceiptNumber != null &&
                        ReceiptNumber.Equals(input.ReceiptNumber))
                    )
                    &&
                    (
                        ReferenceFile == input.ReferenceFile ||
                        (ReferenceFile.HasValue && ReferenceFile.Equals(input.ReferenceFile))
                    )
                    &&
                    (
                        Register == input.Register ||
                        (Register != null &&
                        Register.Equals(input.Register))
                    )
                    &&
                    (
                        RevisionUser == input.RevisionUser ||
                        (RevisionUser != null &&
                        RevisionUser.Equals(input.RevisionUser))
                    )
                    &&
                    (
                        ShowNote == input.ShowNote ||
                        (ShowNote.HasValue && ShowNote.Equals(input.ShowNote))
                    )
                    &&
                    (
                        StateId == input.StateId ||
                        (StateId.HasValue && StateId.Equals(input.StateId))
                    )
                    &&
                    (
                        User == input.User ||
                        (User != null &&
                        User.Equals(input.User))
                    )
                    &&
                    (
                        Year == input.Year ||
                        (Year.HasValue && Year.Equals(input.Year))
                    )
                    &&
                    (
                        Id == input.Id ||
                        (Id.HasValue && Id.Equals(input.Id))
                    );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The running value is multiplied and added to for each set member. unchecked lets it
            // wrap past int.MaxValue, 2147483647, to a negative number instead of throwing
            // OverflowException, even in a build with overflow checking turned on.
            unchecked // Overflow is fine, just wrap
            {
                // 41 is the seed. When no member is set, no branch below runs and the result is 41
                // for every such Document, which matches Equals treating all empty Documents as
                // equal.
                int hashCode = 41;
                // Each set member first multiplies the running value by 59 and then adds its own
                // hash, so the order of the branches matters. A member compared in Equals but
                // skipped here only weakens the hash. A member hashed here but not compared in
                // Equals would let equal Documents hash differently.
                if (Amount.HasValue)
                    hashCode = hashCode * 59 + Amount.GetHashCode();
                if (Application != null)
                    hashCode = hashCode * 59 + Application.GetHashCode();
                if (CaseNumber.HasValue)
                    hashCode = hashCode * 59 + CaseNumber.GetHashCode();
                if (ChangeDateTime.HasValue)
                    hashCode = hashCode * 59 + ChangeDateTime.GetHashCode();
                if (CheckedOut.HasValue)
                    hashCode = hashCode * 59 + CheckedOut.GetHashCode();
                // Nested objects contribute their own GetHashCode. For two equal Documents to hash
                // alike, that type's GetHashCode has to agree with its Equals.
                if (Class != null)
                    hashCode = hashCode * 59 + Class.GetHashCode();
                // String hashes are not guaranteed to be the same across processes or runtime
                // versions. The result of this method should therefore be used only within the
                // running process, never stored or sent.
                if (CorrespondencePartnerGuid != null)
                    hashCode = hashCode * 59 + CorrespondencePartnerGuid.GetHashCode();
                if (CorrespondencePartnerFirmNumber.HasValue)
                    hashCode = hashCode * 59 + CorrespondencePartnerFirmNumber.GetHashCode();
                // The float member is hashed only when set, like every other nullable, so a null
                // CostAmount adds no step at all.
                if (CostAmount.HasValue)
                    hashCode = hashCode * 59 + CostAmount.GetHashCode();
                if (CostDate.HasValue)
                    hashCode = hashCode * 59 + CostDate.GetHashCode();
                if (Cost1Nr != null)
                    hashCode = hashCode * 59 + Cost1Nr.GetHashCode();
                if (Cost2Nr != null)
                    hashCode = hashCode * 59 + Cost2Nr.GetHashCode();
                if (CreateDateTime.HasValue)
                    hashCode = hashCode * 59 + CreateDateTime.GetHashCode();
                if (CreationUser != null)
                    hashCode = hashCode * 59 + CreationUser.GetHashCode();
                if (Description != null)
                    hashCode = hashCode * 59 + Description.GetHashCode();
                if (Domain != null)
                    hashCode = hashCode * 59 + Domain.GetHashCode();
                if (EmployeeNr.HasValue)
                    hashCode = hashCode * 59 + EmployeeNr.GetHashCode();
                if (ExportDateTime.HasValue)
                    hashCode = hashCode * 59 + ExportDateTime.GetHashCode();
                if (Extensions != null)
                    hashCode = hashCode * 59 + Extensions.GetHashCode();
                if (Folder != null)
                    hashCode = hashCode * 59 + Folder.GetHashCode();
                if (IsVorgangsmappe.HasValue)
                    hashCode = hashCode * 59 + IsVorgangsmappe.GetHashCode();
                if (ImportDateTime.HasValue)
                    hashCode = hashCode * 59 + ImportDateTime.GetHashCode();
                if (Inbox.HasValue)
                    hashCode = hashCode * 59 + Inbox.GetHashCode();
                if (InboxDate.HasValue)
                    hashCode = hashCode * 59 + InboxDate.GetHashCode();
                if (IndividualProperty1 != null)
                    hashCode = hashCode * 59 + IndividualProperty1.GetHashCode();
                if (IndividualProperty2 != null)
                    hashCode = hashCode * 59 + IndividualProperty2.GetHashCode();
                if (IndividualProperty3 != null)
                    hashCode = hashCode * 59 + IndividualProperty3.GetHashCode();
                if (IndividualProperty4 != null)
                    hashCode = hashCode * 59 + IndividualProperty4.GetHashCode();
                if (IndividualProperty5.HasValue)
                    hashCode = hashCode * 59 + IndividualProperty5.GetHashCode();
                if (IndividualProperty6.HasValue)
                    hashCode = hashCode * 59 + IndividualProperty6.GetHashCode();
                if (IndividualProperty7.HasValue)
                    hashCode = hashCode * 59 + IndividualProperty7.GetHashCode();
                if (IndividualProperty8.HasValue)
                    hashCode = hashCode * 59 + IndividualProperty8.GetHashCode();
                if (IndividualProperty9.HasValue)
                    hashCode = hashCode * 59 + IndividualProperty9.GetHashCode();
                if (IndividualProperty10.HasValue)
                    hashCode = hashCode * 59 + IndividualProperty10.GetHashCode();
                if (IndividualReference1 != null)
                    hashCode = hashCode * 59 + IndividualReference1.GetHashCode();
                if (IndividualReference2 != null)
                    hashCode = hashCode * 59 + IndividualReference2.GetHashCode();
                if (Keywords != null)
                    hashCode = hashCode * 59 + Keywords.GetHashCode();
                // Null members are skipped instead of counted as 0. With only Month = 3 set, the
                // result is 41 * 59 + 3 = 2422, because an int hashes to its own value. Month = 0
                // alone gives 41 * 59 + 0 = 2419, which still differs from the 41 of an empty
                // Document.
                if (Month.HasValue)
                    hashCode = hashCode * 59 + Month.GetHashCode();
                if (MoreYears != null)
                    hashCode = hashCode * 59 + MoreYears.GetHashCode();
                if (NoteNetto != null)
                    hashCode = hashCode * 59 + NoteNetto.GetHashCode();
                // Continuing the example with MoreYears and NoteNetto null in between, adding
                // Number = 7 to Month = 3 gives 2422 * 59 + 7 = 142905. A few more set members
                // push the product past int.MaxValue, where unchecked wraps it.
                if (Number.HasValue)
                    hashCode = hashCode * 59 + Number.GetHashCode();
                if (Order.HasValue)
                    hashCode = hashCode * 59 + Order.GetHashCode();
                if (OrderYear.HasValue)
                    hashCode = hashCode * 59 + OrderYear.GetHashCode();
                if (Outbox.HasValue)
                    hashCode = hashCode * 59 + Outbox.GetHashCode();
                if (OutboxDate.HasValue)
                    hashCode = hashCode * 59 + OutboxDate.GetHashCode();
                if (OutboxParked.HasValue)
                    hashCode = hashCode * 59 + OutboxParked.GetHashCode();
                if (Priority.HasValue)
                    hashCode = hashCode * 59 + Priority.GetHashCode();
                if (ReadOnly.HasValue)
                    hashCode = hashCode * 59 + ReadOnly.GetHashCode();
                if (ReceiptDate.HasValue)
                    hashCode = hashCode * 59 + ReceiptDate.GetHashCode();
                if (ReceiptNumber != null)
                    hashCode = hashCode * 59 + ReceiptNumber.GetHashCode();
                if (ReferenceFile.HasValue)
                    hashCode = hashCode * 59 + ReferenceFile.GetHashCode();
                if (Register != null)
                    hashCode = hashCode * 59 + Register.GetHashCode();
                if (RevisionUser != null)
                    hashCode = hashCode * 59 + RevisionUser.GetHashCode();
                if (ShowNote.HasValue)
                    hashCode = hashCode * 59 + ShowNote.GetHashCode();
                if (StateId.HasValue)
                    hashCode = hashCode * 59 + StateId.GetHashCode();
                if (User != null)
                    hashCode = hashCode * 59 + User.GetHashCode();
                if (Year.HasValue)
                    hashCode = hashCode * 59 + Year.GetHashCode();
                // Id is folded in last but has no special weight. Equals compares all members, so
                // two Documents with the same Id and any other differing member are not equal and
                // in general do not hash alike.
                if (Id.HasValue)
                    hashCode = hashCode * 59 + Id.GetHashCode();
                // Every property has a public setter, so the hash follows later changes. A
                // Document changed while it serves as a key in a Dictionary or HashSet will no
                // longer be found under its new hash.
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // CorrespondencePartnerGuid (string) maxLength
            if (this.CorrespondencePartnerGuid != null && this.CorrespondencePartnerGuid.Length > 50)
            {
                // Validate is an explicit interface member, reachable only through an
                // IValidatableObject reference. It is also an iterator: no check runs until the
                // result is enumerated, and each enumeration runs the checks again. The checks are
                // independent, so one Document can yield several results. Here a length of exactly
                // 50 passes and 51 or more is reported; null and empty strings pass. The
                // member-name array ties the result to the property for callers that group errors
                // by field.
                yield return new ValidationResult("Invalid value for CorrespondencePartnerGuid, length must be less than 50.", new [] { "CorrespondencePartnerGuid" });
            }

            // Cost1Nr (string) maxLength
            if (this.Cost1Nr != null && this.Cost1Nr.Length > 36)
            {
                // A Cost1Nr of 36 characters passes and one of 37 is reported; Cost2Nr and
                // ReceiptNumber use the same limit.
                yield return new ValidationResult("Invalid value for Cost1Nr, length must be less than 36.", new [] { "Cost1Nr" });
            }

            // Cost2Nr (string) maxLength
            if (this.Cost2Nr != null && this.Cost2Nr.Length > 36)
            {
                // This is checked apart from Cost1Nr, so when both are too long the caller gets
                // two results, with Cost1Nr's first.
                yield return new ValidationResult("Invalid value for Cost2Nr, length must be less than 36.", new [] { "Cost2Nr" });
            }

            // Description (string) maxLength
            if (this.Description != null && this.Description.Length > 255)
            {
                // Length counts UTF-16 code units, so a character outside the Basic Multilingual
                // Plane counts 2 toward the 255 limit.
                yield return new ValidationResult("Invalid value for Description, length must be less than 255.", new [] { "Description" });
            }

            // Keywords (string) maxLength
            if (this.Keywords != null && this.Keywords.Length > 255)
            {
                // Keywords has its own 255 limit and is checked after Description, so a Document
                // with both too long yields both results in that order.
                yield return new ValidationResult("Invalid value for Keywords, length must be less than 255.", new [] { "Keywords" });
            }

            // ReceiptNumber (string) maxLength
            if (this.ReceiptNumber != null && this.ReceiptNumber.Length > 36)
            {
                // Only six string members are length-checked in this method. Others, such as
                // Application, Extensions or IndividualProperty1, have no limit here.
                yield return new ValidationResult("Invalid value for ReceiptNumber, length must be less than 36.", new [] { "ReceiptNumber" });
            }
            
            // Ends the sequence. If no check failed, the caller receives an empty sequence, which
            // System.ComponentModel.DataAnnotations.Validator treats as valid.
            yield break;
        }
    }
}
