/*
 * Holds the request body for creating a document: the public constructor checks that six members
 * are non-null and then copies every argument into a matching property, and each DataMember name
 * maps a property to a snake_case JSON key. ToJson hands the object to Json.NET, which reads those
 * names and, because each member is marked EmitDefaultValue = false, leaves out properties that
 * are null. Equals compares every property in a fixed order, and GetHashCode folds every non-null
 * property into one number in the same order. Validate runs apart from the constructor: it checks
 * the length of five string properties and does nothing unless a caller invokes it, for instance
 * through the DataAnnotations Validator. Instances that Json.NET builds go through the protected
 * constructor marked JsonConstructor, so they skip the constructor's null checks and get their
 * values through the property setters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Evdanor.Datev.DesktopAPIs.Client;
using FileParameter = Evdanor.Datev.DesktopAPIs.Client.FileParameter;
using OpenAPIDateConverter = Evdanor.Datev.DesktopAPIs.Client.OpenAPIDateConverter;
namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// DocumentPOST
    /// </summary>
    [DataContract]
    internal class DocumentPost : IEquatable<DocumentPost>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPost" /> class.
        /// Initializes a new instance of the <see cref="DocumentPost" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected DocumentPost() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPost" /> class.
        /// </summary>
        /// <param name="amount">amount</param>
        /// <param name="application">application</param>
        /// <param name="_class">_class</param>
        /// <param name="correspondencePartnerGuid">correspondencePartnerGuid (required).</param>
        /// <param name="costAmount">costAmount</param>
        /// <param name="costDate">costDate</param>
        /// <param name="cost1Nr">cost1Nr</param>
        /// <param name="cost2Nr">cost2Nr</param>
        /// <param name="description">description (required).</param>
        /// <param name="domain">domain (required).</param>
        /// <param name="folder">folder</param>
        /// <param name="isVorgangsmappe">isVorgangsmappe</param>
        /// <param name="individualProperty1">individualProperty1</param>
        /// <param name="individualProperty2">individualProperty2</param>
        /// <param name="individualProperty3">individualProperty3</param>
        /// <param name="individualProperty4">individualProperty4</param>
        /// <param name="individualProperty5">individualProperty5</param>
        /// <param name="individualProperty6">individualProperty6</param>
        /// <param name="individualProperty7">individualProperty7</param>
        /// <param name="individualProperty8">individualProperty8</param>
        /// <param name="individualProperty9">individualProperty9</param>
        /// <param name="individualProperty10">individualProperty10</param>
        /// <param name="individualReference1">individualReference1</param>
        /// <param name="individualReference2">individualReference2</param>
        /// <param name="keywords">keywords</param>
        /// <param name="month">month</param>
        /// <param name="moreYears">moreYears</param>
        /// <param name="noteNetto">noteNetto</param>
        /// <param name="priority">priority</param>
        /// <param name="readOnly">readOnly</param>
        /// <param name="receiptDate">receiptDate</param>
        /// <param name="receiptNumber">receiptNumber</param>
        /// <param name="referenceFile">referenceFile</param>
        /// <param name="register">register</param>
        /// <param name="showNote">showNote</param>
        /// <param name="stateId">stateId</param>
        /// <param name="structureItems">structureItems (required).</param>
        /// <param name="user">user (required).</param>
        /// <param name="year">year</param>
        public DocumentPost(decimal? amount = default(decimal?), string application = default(string), Class _class = default(Class), Guid? correspondencePartnerGuid = default(Guid?), float? costAmount = default(float?), DateTime? costDate = default(DateTime?), string cost1Nr = default(string), string cost2Nr = default(string), string description = default(string), DocumentDomain domain = default(DocumentDomain), DocumentFolder folder = default(DocumentFolder), bool? isVorgangsmappe = default(bool?), string individualProperty1 = default(string), string individualProperty2 = default(string), string individualProperty3 = default(string), string individualProperty4 = default(string), decimal? individualProperty5 = default(decimal?), decimal? individualProperty6 = default(decimal?), bool? individualProperty7 = default(bool?), bool? individualProperty8 = default(bool?), DateTime? individualProperty9 = default(DateTime?), DateTime? individualProperty10 = default(DateTime?), DocumentIndividualReference individualReference1 = default(DocumentIndividualReference), DocumentIndividualReference individualReference2 = default(DocumentIndividualReference), string keywords = default(string), int? month = default(int?), string moreYears = default(string), string noteNetto = default(string), int? priority = default(int?), bool? readOnly = default(bool?), DateTime? receiptDate = default(DateTime?), string receiptNumber = default(string), bool? referenceFile = default(bool?), Register register = default(Register), bool? showNote = default(bool?), int? stateId = default(int?), List<StructureItemDocumentPost> structureItems = default(List<StructureItemDocumentPost>), User user = default(User), int? year = default(int?))
        {
            // to ensure "_class" is required (not null)
            if (_class == null)
            {
                // Each required argument is checked in turn, and the first null one stops
                // construction with an InvalidDataException, so no instance is returned. The
                // checks run in the order Class, CorrespondencePartnerGuid, Description, Domain,
                // StructureItems, User. For example, if both description and user are null, the
                // message names description only, and the caller must fix that before the user
                // check is ever reached.
                throw new InvalidDataException("_class is a required property for DocumentPOST and cannot be null");
            }
            else
            {
                // Assigned only after the null check passes. The property setter itself accepts
                // null, so code that runs later can still clear Class on an existing instance.
                this.Class = _class;
            }
            // to ensure "correspondencePartnerGuid" is required (not null)
            if (correspondencePartnerGuid == null)
            {
                // Only null is rejected here; any Guid value passes this check unchanged.
                throw new InvalidDataException("correspondencePartnerGuid is a required property for DocumentPOST and cannot be null");
            }
            else
            {
                // Stored as a nullable Guid, so the property type still allows null even though
                // this constructor never leaves it null.
                this.CorrespondencePartnerGuid = correspondencePartnerGuid;
            }
            // to ensure "description" is required (not null)
            if (description == null)
            {
                // Only null is rejected. A description of any length passes here, and its limit of
                // 255 characters is enforced only when Validate is called.
                throw new InvalidDataException("description is a required property for DocumentPOST and cannot be null");
            }
            else
            {
                // The string is stored as given, with no trimming or other normalising.
                this.Description = description;
            }
            // to ensure "domain" is required (not null)
            if (domain == null)
            {
                // Domain is an object reference, so only its presence is checked here. What its
                // members hold is left to the DocumentDomain type.
                throw new InvalidDataException("domain is a required property for DocumentPOST and cannot be null");
            }
            else
            {
                // Stored by reference, so later changes the caller makes to the same
                // DocumentDomain object appear in this instance's JSON, Equals and hash code.
                this.Domain = domain;
            }
            // StateId is copied between the required checks and has no check of its own, so a null
            // stateId is accepted and then left out of the JSON. Whether it is assigned before or
            // after a failing check makes no difference, because a thrown exception discards the
            // whole instance.
            this.StateId = stateId;
            // to ensure "structureItems" is required (not null)
            if (structureItems == null)
            {
                // The list itself must be non-null, but an empty list passes. ToString later reads
                // StructureItems.Count and loops over the items, and it relies on the non-null
                // guarantee made here.
                throw new InvalidDataException("structureItems is a required property for DocumentPOST and cannot be null");
            }
            else
            {
                // The caller's list is stored by reference, not copied. Items the caller adds or
                // removes afterwards therefore show up in this object's JSON output, ToString and
                // Equals.
                this.StructureItems = structureItems;
            }
            // to ensure "user" is required (not null)
            if (user == null)
            {
                // User is the last required check. Once it passes, every remaining argument is
                // optional and is copied without any checks.
                throw new InvalidDataException("user is a required property for DocumentPOST and cannot be null");
            }
            else
            {
                // Stored by reference like the other object-typed members.
                this.User = user;
            }
            // The optional members follow, each copied unchecked. Every one defaults to null when
            // the caller omits it, and a null value is left out of the JSON because of
            // EmitDefaultValue = false.
            this.Amount = amount;
            // Application is accepted at any length. No rule in Validate covers it.
            this.Application = application;
            // CostAmount is a float, unlike the decimal Amount, so a value such as 0.1 is held
            // only approximately, and Equals compares the stored float exactly.
            this.CostAmount = costAmount;
            // CostDate keeps whatever DateTime kind the caller supplies. Json.NET writes it in its
            // default date format when serializing.
            this.CostDate = costDate;
            // Cost1Nr and Cost2Nr are accepted here at any length. Validate later flags either one
            // if it is longer than 36 characters.
            this.Cost1Nr = cost1Nr;
            this.Cost2Nr = cost2Nr;
            // Folder is optional, unlike Domain. A null folder is simply omitted from the JSON.
            this.Folder = folder;
            // Because the type is a nullable bool, false and null differ: false is written to the
            // JSON, while null is omitted.
            this.IsVorgangsmappe = isVorgangsmappe;
            // IndividualProperty1 to 4 are strings, 5 and 6 decimals, 7 and 8 booleans, and 9 and
            // 10 dates. Each slot is copied as given, with no check between slots.
            this.IndividualProperty1 = individualProperty1;
            this.IndividualProperty2 = individualProperty2;
            this.IndividualProperty3 = individualProperty3;
            this.IndividualProperty4 = individualProperty4;
            // A decimal slot keeps its scale, so 5.0m and 5.00m are stored as given but still
            // count as equal in Equals.
            this.IndividualProperty5 = individualProperty5;
            this.IndividualProperty6 = individualProperty6;
            this.IndividualProperty7 = individualProperty7;
            this.IndividualProperty8 = individualProperty8;
            this.IndividualProperty9 = individualProperty9;
            this.IndividualProperty10 = individualProperty10;
            // The two individual references are optional objects of the same type. Each one is
            // stored by reference and compared through its own Equals.
            this.IndividualReference1 = individualReference1;
            this.IndividualReference2 = individualReference2;
            // Keywords is accepted at any length here. Validate flags it when it is longer than
            // 255 characters.
            this.Keywords = keywords;
            // Month and Year are plain nullable ints copied without a range check, so a month of
            // 13 is stored and serialized as given.
            this.Month = month;
            // MoreYears is a string, not a number, so no numeric check applies to it.
            this.MoreYears = moreYears;
            this.NoteNetto = noteNetto;
            // Priority has no range check either. Any int value, including a negative one, is kept
            // and serialized.
            this.Priority = priority;
            // Setting ReadOnly here only sets a field in the request. This object stays mutable
            // through its public setters whatever the value is.
            this.ReadOnly = readOnly;
            this.ReceiptDate = receiptDate;
            // ReceiptNumber is accepted at any length here. Validate flags it when it is longer
            // than 36 characters.
            this.ReceiptNumber = receiptNumber;
            this.ReferenceFile = referenceFile;
            // Register is an optional object and is stored by reference.
            this.Register = register;
            this.ShowNote = showNote;
            // Year is the last assignment. After this point every property holds either its
            // argument or null.
            this.Year = year;
        }

        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [DataMember(Name = "amount", EmitDefaultValue = false)]
        public decimal? Amount { get; set; }

        /// <summary>
        /// Gets or Sets Application
        /// </summary>
        [DataMember(Name = "application", EmitDefaultValue = false)]
        public string Application { get; set; }

        /// <summary>
        /// Gets or Sets Class
        /// </summary>
        [DataMember(Name = "class", EmitDefaultValue = false)]
        public Class Class { get; set; }

        /// <summary>
        /// Gets or Sets CorrespondencePartnerGuid
        /// </summary>
        [DataMember(Name = "correspondence_partner_guid", EmitDefaultValue = false)]
        public Guid? CorrespondencePartnerGuid { get; set; }

        /// <summary>
        /// Gets or Sets CostAmount
        /// </summary>
        [DataMember(Name = "cost_amount", EmitDefaultValue = false)]
        public float? CostAmount { get; set; }

        /// <summary>
        /// Gets or Sets CostDate
        /// </summary>
        [DataMember(Name = "cost_date", EmitDefaultValue = false)]
        public DateTime? CostDate { get; set; }

        /// <summary>
        /// Gets or Sets Cost1Nr
        /// </summary>
        [DataMember(Name = "cost1_nr", EmitDefaultValue = false)]
        public string Cost1Nr { get; set; }

        /// <summary>
        /// Gets or Sets Cost2Nr
        /// </summary>
        [DataMember(Name = "cost2_nr", EmitDefaultValue = false)]
        public string Cost2Nr { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets Domain
        /// </summary>
        [DataMember(Name = "domain", EmitDefaultValue = false)]
        public DocumentDomain Domain { get; set; }

        /// <summary>
        /// Gets or Sets Folder
        /// </summary>
        [DataMember(Name = "folder", EmitDefaultValue = false)]
        public DocumentFolder Folder { get; set; }

        /// <summary>
        /// Gets or Sets IsVorgangsmappe
        /// </summary>
        [DataMember(Name = "is_vorgangsmappe", EmitDefaultValue = false)]
        public bool? IsVorgangsmappe { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty1
        /// </summary>
        [DataMember(Name = "individual_property1", EmitDefaultValue = false)]
        public string IndividualProperty1 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty2
        /// </summary>
        [DataMember(Name = "individual_property2", EmitDefaultValue = false)]
        public string IndividualProperty2 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty3
        /// </summary>
        [DataMember(Name = "individual_property3", EmitDefaultValue = false)]
        public string IndividualProperty3 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty4
        /// </summary>
        [DataMember(Name = "individual_property4", EmitDefaultValue = false)]
        public string IndividualProperty4 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty5
        /// </summary>
        [DataMember(Name = "individual_property5", EmitDefaultValue = false)]
        public decimal? IndividualProperty5 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty6
        /// </summary>
        [DataMember(Name = "individual_property6", EmitDefaultValue = false)]
        public decimal? IndividualProperty6 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty7
        /// </summary>
        [DataMember(Name = "individual_property7", EmitDefaultValue = false)]
        public bool? IndividualProperty7 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty8
        /// </summary>
        [DataMember(Name = "individual_property8", EmitDefaultValue = false)]
        public bool? IndividualProperty8 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty9
        /// </summary>
        [DataMember(Name = "individual_property9", EmitDefaultValue = false)]
        public DateTime? IndividualProperty9 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualProperty10
        /// </summary>
        [DataMember(Name = "individual_property10", EmitDefaultValue = false)]
        public DateTime? IndividualProperty10 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualReference1
        /// </summary>
        [DataMember(Name = "individual_reference1", EmitDefaultValue = false)]
        public DocumentIndividualReference IndividualReference1 { get; set; }

        /// <summary>
        /// Gets or Sets IndividualReference2
        /// </summary>
        [DataMember(Name = "individual_reference2", EmitDefaultValue = false)]
        public DocumentIndividualReference IndividualReference2 { get; set; }

        /// <summary>
        /// Gets or Sets Keywords
        /// </summary>
        [DataMember(Name = "keywords", EmitDefaultValue = false)]
        public string Keywords { get; set; }

        /// <summary>
        /// Gets or Sets Month
        /// </summary>
        [DataMember(Name = "month", EmitDefaultValue = false)]
        public int? Month { get; set; }

        /// <summary>
        /// Gets or Sets MoreYears
        /// </summary>
        [DataMember(Name = "more_years", EmitDefaultValue = false)]
        public string MoreYears { get; set; }

        /// <summary>
        /// Gets or Sets NoteNetto
        /// </summary>
        [DataMember(Name = "note_netto", EmitDefaultValue = false)]
        public string NoteNetto { get; set; }

        /// <summary>
        /// Gets or Sets Priority
        /// </summary>
        [DataMember(Name = "priority", EmitDefaultValue = false)]
        public int? Priority { get; set; }

        /// <summary>
        /// Gets or Sets ReadOnly
        /// </summary>
        [DataMember(Name = "read_only", EmitDefaultValue = false)]
        public bool? ReadOnly { get; set; }

        /// <summary>
        /// Gets or Sets ReceiptDate
        /// </summary>
        [DataMember(Name = "receipt_date", EmitDefaultValue = false)]
        public DateTime? ReceiptDate { get; set; }

        /// <summary>
        /// Gets or Sets ReceiptNumber
        /// </summary>
        [DataMember(Name = "receipt_number", EmitDefaultValue = false)]
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Gets or Sets ReferenceFile
        /// </summary>
        [DataMember(Name = "reference_file", EmitDefaultValue = false)]
        public bool? ReferenceFile { get; set; }

        /// <summary>
        /// Gets or Sets Register
        /// </summary>
        [DataMember(Name = "register", EmitDefaultValue = false)]
        public Register Register { get; set; }

        /// <summary>
        /// Gets or Sets ShowNote
        /// </summary>
        [DataMember(Name = "show_note", EmitDefaultValue = false)]
        public bool? ShowNote { get; set; }

        /// <summary>
        /// Gets or Sets StateId
        /// </summary>
        [DataMember(Name = "state_id", EmitDefaultValue = false)]
        public int? StateId { get; set; }

        /// <summary>
        /// Gets or Sets StructureItems
        /// </summary>
        [DataMember(Name = "structure_items", EmitDefaultValue = false)]
        public List<StructureItemDocumentPost> StructureItems { get; set; }

        /// <summary>
        /// Gets or Sets User
        /// </summary>
        [DataMember(Name = "user", EmitDefaultValue = false)]
        public User User { get; set; }

        /// <summary>
        /// Gets or Sets Year
        /// </summary>
        [DataMember(Name = "year", EmitDefaultValue = false)]
        public int? Year { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line, human-readable dump with one indented line for each property,
            // in the same order as the constructor parameters. Each value goes through
            // StringBuilder.Append, so a null member leaves nothing after its label, and numbers
            // and dates are formatted with the current culture.
            var sb = new StringBuilder();
            // The header spells the name DocumentPOST, not the C# class name DocumentPost, so text
            // searches in output should use this spelling.
            sb.Append("class DocumentPOST {\n");
            sb.Append("  Amount: ").Append(Amount).Append("\n");
            sb.Append("  Application: ").Append(Application).Append("\n");
            // Object-typed members such as Class are appended through their own ToString, so the
            // text shown depends on whether that type overrides it.
            sb.Append("  Class: ").Append(Class).Append("\n");
            // A nullable Guid with a value prints in the standard hyphenated form. A null one
            // prints nothing.
            sb.Append("  CorrespondencePartnerGuid: ").Append(CorrespondencePartnerGuid).Append("\n");
            sb.Append("  CostAmount: ").Append(CostAmount).Append("\n");
            // Dates print with the current culture's default format, so the same object can
            // produce different text on machines with different settings.
            sb.Append("  CostDate: ").Append(CostDate).Append("\n");
            sb.Append("  Cost1Nr: ").Append(Cost1Nr).Append("\n");
            sb.Append("  Cost2Nr: ").Append(Cost2Nr).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  Domain: ").Append(Domain).Append("\n");
            sb.Append("  Folder: ").Append(Folder).Append("\n");
            sb.Append("  IsVorgangsmappe: ").Append(IsVorgangsmappe).Append("\n");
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
            sb.Append("  Priority: ").Append(Priority).Append("\n");
            sb.Append("  ReadOnly: ").Append(ReadOnly).Append("\n");
            sb.Append("  ReceiptDate: ").Append(ReceiptDate).Append("\n");
            sb.Append("  ReceiptNumber: ").Append(ReceiptNumber).Append("\n");
            sb.Append("  ReferenceFile: ").Append(ReferenceFile).Append("\n");
            sb.Append("  Register: ").Append(Register).Append("\n");
            sb.Append("  ShowNote: ").Append(ShowNote).Append("\n");
            sb.Append("  StateId: ").Append(StateId).Append("\n");
            // Only the number of structure items goes on this line, and the items follow below.
            // This reads Count directly, so it needs StructureItems to be non-null, as the public
            // constructor guarantees.
            sb.Append("  StructureItems: ").Append(StructureItems.Count).Append("\n");
            // Each item gets its own line, indented four spaces, in list order. For example, a
            // list of two items prints the count 2 followed by two StructureItem lines, and an
            // empty list prints 0 and no item lines.
            foreach (var item in StructureItems)
            {
                // The label shows the item's Counter value, not its position in the list, and the
                // rest of the line is whatever the item's ToString overload returns when passed 3.
                sb.Append($"    StructureItem[{item.Counter}]: ").Append(item.ToString(3)).Append("\n");
            }
            // User is appended through its own ToString, like the other object-typed members.
            sb.Append("  User: ").Append(User).Append("\n");
            sb.Append("  Year: ").Append(Year).Append("\n");
            // The closing brace is followed by a newline, so the returned text always ends in a
            // line break.
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET serializes the object with indentation. Because the class is a
            // DataContract, only members marked DataMember are written, under their DataMember
            // names such as correspondence_partner_guid, and null members are omitted. For
            // example, an object built with only the required arguments yields keys for class,
            // correspondence_partner_guid, description, domain, structure_items and user. The
            // method is virtual, so a subclass can change the output.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns null, and any object that is not a DocumentPost, into null, which
            // the typed overload reports as not equal. An instance of a subclass still passes the
            // cast.
            return this.Equals(input as DocumentPost);
        }

        /// <summary>
        /// Returns true if DocumentPOST instances are equal
        /// </summary>
        /// <param name="input">Instance of DocumentPOST to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DocumentPost input)
        {
            // A null argument is never equal to an existing instance, so the member comparisons
            // below can read input safely.
            if (input == null)
            {
                // Returning here also covers the case where the object overload received an object
                // of another type.
                return false;
            }
            // Every member must match, checked in a fixed order, with evaluation stopping at the
            // first mismatch. A clause passes when both values are == (two nulls for nullable
            // numbers, dates and booleans, or identical text for strings), or when this side is
            // non-null and its Equals accepts the other. For example, Amount 1.0m and 1.00m are
            // equal. StructureItems instead needs both lists to be non-null and to pass
            // SequenceEqual, so the lists [a, b] and [b, a] differ, as do lists of different
            // lengths.
            return
                (
                    this.Amount == input.Amount ||
                    (this.Amount != null &&
                    this.Amount.Equals(input.Amount))
                ) &&
                (
                    this.Application == input.Application ||
                    (this.Application != null &&
                    this.Application.Equals(input.Application))
                ) &&
                (
                    this.Class == input.Class ||
                    (this.Class != null &&
                    this.Class.Equals(input.Class))
                ) &&
                (
                    this.CorrespondencePartnerGuid == input.CorrespondencePartnerGuid ||
                    (this.CorrespondencePartnerGuid != null &&
                    this.CorrespondencePartnerGuid.Equals(input.CorrespondencePartnerGuid))
                ) &&
                (
                    this.CostAmount == input.CostAmount ||
                    (this.CostAmount != null &&
                    this.CostAmount.Equals(input.CostAmount))
                ) &&
                (
                    this.CostDate == input.CostDate ||
                    (this.CostDate != null &&
                    this.CostDate.Equals(input.CostDate))
                ) &&
                (
                    this.Cost1Nr == input.Cost1Nr ||
                    (this.Cost1Nr != null &&
                    this.Cost1Nr.Equals(input.Cost1Nr))
                ) &&
                (
                    this.Cost2Nr == input.Cost2Nr ||
                    (this.Cost2Nr != null &&
                    this.Cost2Nr.Equals(input.Cost2Nr))
                ) &&
                (
                    this.Description == input.Description ||
                    (this.Description != null &&
                    this.Description.Equals(input.Description))
                ) &&
                (
                    this.Domain == input.Domain ||
                    (this.Domain != null &&
                    this.Domain.Equals(input.Domain))
                ) &&
                (
                    this.Folder == input.Folder ||
                    (this.Folder != null &&
                    this.Folder.Equals(input.Folder))
                ) &&
                (
                    this.IsVorgangsmappe == input.IsVorgangsmappe ||
                    (this.IsVorgangsmappe != null &&
                    this.IsVorgangsmappe.Equals(input.IsVorgangsmappe))
                ) &&
                (
                    this.IndividualProperty1 == input.IndividualProperty1 ||
                    (this.IndividualProperty1 != null &&
                    this.IndividualProperty1.Equals(input.IndividualProperty1))
                ) &&
                (
                    this.IndividualProperty2 == input.IndividualProperty2 ||
                    (this.IndividualProperty2 != null &&
                    this.IndividualProperty2.Equals(input.IndividualProperty2))
                ) &&
                (
                    this.IndividualProperty3 == input.IndividualProperty3 ||
                    (this.IndividualProperty3 != null &&
                    this.IndividualProperty3.Equals(input.IndividualProperty3))
                ) &&
                (
                    this.IndividualProperty4 == input.IndividualProperty4 ||
                    (this.IndividualProperty4 != null &&
                    this.IndividualProperty4.Equals(input.IndividualProperty4))
                ) &&
                (
                    this.IndividualProperty5 == input.IndividualProperty5 ||
                    (this.IndividualProperty5 != null &&
                    this.IndividualProperty5.Equals(input.IndividualProperty5))
                ) &&
                (
                    this.IndividualProperty6 == input.IndividualProperty6 ||
                    (this.IndividualProperty6 != null &&
                    this.IndividualProperty6.Equals(input.IndividualProperty6))
                ) &&
                (
                    this.IndividualProperty7 == input.IndividualProperty7 ||
                    (this.IndividualProperty7 != null &&
                    this.IndividualProperty7.Equals(input.IndividualProperty7))
                ) &&
                (
                    this.IndividualProperty8 == input.IndividualProperty8 ||
                    (this.IndividualProperty8 != null &&
                    this.IndividualProperty8.Equals(input.IndividualProperty8))
                ) &&
                (
                    this.IndividualProperty9 == input.IndividualProperty9 ||
                    (this.IndividualProperty9 != null &&
                    this.IndividualProperty9.Equals(input.IndividualProperty9))
                ) &&
                (
                    this.IndividualProperty10 == input.IndividualProperty10 ||
                    (this.IndividualProperty10 != null &&
                    this.IndividualProperty10.Equals(input.IndividualProperty10))
                ) &&
                (
                    this.IndividualReference1 == input.IndividualReference1 ||
                    (this.IndividualReference1 != null &&
                    this.IndividualReference1.Equals(input.IndividualReference1))
                ) &&
                (
                    this.IndividualReference2 == input.IndividualReference2 ||
                    (this.IndividualReference2 != null &&
                    this.IndividualReference2.Equals(input.IndividualReference2))
                ) &&
                (
                    this.Keywords == input.Keywords ||
                    (this.Keywords != null &&
                    this.Keywords.Equals(input.Keywords))
                ) &&
                (
                    this.Month == input.Month ||
                    (this.Month != null &&
                    this.Month.Equals(input.Month))
                ) &&
                (
                    this.MoreYears == input.MoreYears ||
                    (this.MoreYears != null &&
                    this.MoreYears.Equals(input.MoreYears))
                ) &&
                (
                    this.NoteNetto == input.NoteNetto ||
                    (this.NoteNetto != null &&
                    this.NoteNetto.Equals(input.NoteNetto))
                ) &&
                (
                    this.Priority == input.Priority ||
                    (this.Priority != null &&
                    this.Priority.Equals(input.Priority))
                ) &&
                (
                    this.ReadOnly == input.ReadOnly ||
                    (this.ReadOnly != null &&
                    this.ReadOnly.Equals(input.ReadOnly))
                ) &&
                (
                    this.ReceiptDate == input.ReceiptDate ||
                    (this.ReceiptDate != null &&
                    this.ReceiptDate.Equals(input.ReceiptDate))
                ) &&
                (
                    this.ReceiptNumber == input.ReceiptNumber ||
                    (this.ReceiptNumber != null &&
                    this.ReceiptNumber.Equals(input.ReceiptNumber))
                ) &&
                (
                    this.ReferenceFile == input.ReferenceFile ||
                    (this.ReferenceFile != null &&
                    this.ReferenceFile.Equals(input.ReferenceFile))
                ) &&
                (
                    this.Register == input.Register ||
                    (this.Register != null &&
                    this.Register.Equals(input.Register))
                ) &&
                (
                    this.ShowNote == input.ShowNote ||
                    (this.ShowNote != null &&
                    this.ShowNote.Equals(input.ShowNote))
                ) &&
                (
                    this.StateId == input.StateId ||
                    (this.StateId != null &&
                    this.StateId.Equals(input.StateId))
                ) &&
                (
                    this.StructureItems == input.StructureItems ||
                    this.StructureItems != null &&
                    input.StructureItems != null &&
                    this.StructureItems.SequenceEqual(input.StructureItems)
                ) &&
                (
                    this.User == input.User ||
                    (this.User != null &&
                    this.User.Equals(input.User))
                ) &&
                (
                    this.Year == input.Year ||
                    (this.Year != null &&
                    this.Year.Equals(input.Year))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add steps wrap around on overflow instead of
            // throwing, even if the project turns on checked arithmetic.
            unchecked // Overflow is fine, just wrap
            {
                // The seed 41 and the multiplier 59 mix the members in order, so the same value
                // placed in different members gives a different result. For example, with only
                // Amount set and its hash equal to h, the result is 41 * 59 + h = 2419 + h. Each
                // further non-null member multiplies the running value by 59 again before adding
                // its own hash.
                int hashCode = 41;
                // Null members are skipped rather than hashed, so they leave the running value
                // unchanged. An instance whose members are all null hashes to 41.
                if (this.Amount != null)
                {
                    // A decimal's hash is computed from its numeric value, so amounts that Equals
                    // treats as equal, such as 1.0m and 1.00m, hash alike.
                    hashCode = (hashCode * 59) + this.Amount.GetHashCode();
                }
                if (this.Application != null)
                {
                    hashCode = (hashCode * 59) + this.Application.GetHashCode();
                }
                if (this.Class != null)
                {
                    hashCode = (hashCode * 59) + this.Class.GetHashCode();
                }
                if (this.CorrespondencePartnerGuid != null)
                {
                    // For a Guid? that has a value, GetHashCode returns the hash of the underlying
                    // Guid.
                    hashCode = (hashCode * 59) + this.CorrespondencePartnerGuid.GetHashCode();
                }
                if (this.CostAmount != null)
                {
                    // CostAmount is hashed as a float, which matches the exact float comparison
                    // used in Equals.
                    hashCode = (hashCode * 59) + this.CostAmount.GetHashCode();
                }
                if (this.CostDate != null)
                {
                    hashCode = (hashCode * 59) + this.CostDate.GetHashCode();
                }
                if (this.Cost1Nr != null)
                {
                    // String hashes come from String.GetHashCode, which on .NET Core and later can
                    // differ between process runs, so these hash codes should not be stored or
                    // sent to another process.
                    hashCode = (hashCode * 59) + this.Cost1Nr.GetHashCode();
                }
                if (this.Cost2Nr != null)
                {
                    hashCode = (hashCode * 59) + this.Cost2Nr.GetHashCode();
                }
                if (this.Description != null)
                {
                    // Description is hashed by its text, in line with the string comparison in
                    // Equals.
                    hashCode = (hashCode * 59) + this.Description.GetHashCode();
                }
                if (this.Domain != null)
                {
                    // Domain and the other object-typed members contribute whatever their own
                    // GetHashCode returns.
                    hashCode = (hashCode * 59) + this.Domain.GetHashCode();
                }
                if (this.Folder != null)
                {
                    hashCode = (hashCode * 59) + this.Folder.GetHashCode();
                }
                if (this.IsVorgangsmappe != null)
                {
                    hashCode = (hashCode * 59) + this.IsVorgangsmappe.GetHashCode();
                }
                if (this.IndividualProperty1 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty1.GetHashCode();
                }
                if (this.IndividualProperty2 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty2.GetHashCode();
                }
                if (this.IndividualProperty3 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty3.GetHashCode();
                }
                if (this.IndividualProperty4 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty4.GetHashCode();
                }
                if (this.IndividualProperty5 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty5.GetHashCode();
                }
                if (this.IndividualProperty6 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty6.GetHashCode();
                }
                if (this.IndividualProperty7 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty7.GetHashCode();
                }
                if (this.IndividualProperty8 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty8.GetHashCode();
                }
                if (this.IndividualProperty9 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty9.GetHashCode();
                }
                if (this.IndividualProperty10 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualProperty10.GetHashCode();
                }
                if (this.IndividualReference1 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualReference1.GetHashCode();
                }
                if (this.IndividualReference2 != null)
                {
                    hashCode = (hashCode * 59) + this.IndividualReference2.GetHashCode();
                }
                if (this.Keywords != null)
                {
                    hashCode = (hashCode * 59) + this.Keywords.GetHashCode();
                }
                // Month, Priority, StateId and Year hash as their int values.
                if (this.Month != null)
                {
                    hashCode = (hashCode * 59) + this.Month.GetHashCode();
                }
                if (this.MoreYears != null)
                {
                    hashCode = (hashCode * 59) + this.MoreYears.GetHashCode();
                }
                if (this.NoteNetto != null)
                {
                    hashCode = (hashCode * 59) + this.NoteNetto.GetHashCode();
                }
                if (this.Priority != null)
                {
                    hashCode = (hashCode * 59) + this.Priority.GetHashCode();
                }
                if (this.ReadOnly != null)
                {
                    hashCode = (hashCode * 59) + this.ReadOnly.GetHashCode();
                }
                if (this.ReceiptDate != null)
                {
                    hashCode = (hashCode * 59) + this.ReceiptDate.GetHashCode();
                }
                if (this.ReceiptNumber != null)
                {
                    hashCode = (hashCode * 59) + this.ReceiptNumber.GetHashCode();
                }
                if (this.ReferenceFile != null)
                {
                    hashCode = (hashCode * 59) + this.ReferenceFile.GetHashCode();
                }
                if (this.Register != null)
                {
                    hashCode = (hashCode * 59) + this.Register.GetHashCode();
                }
                if (this.ShowNote != null)
                {
                    hashCode = (hashCode * 59) + this.ShowNote.GetHashCode();
                }
                if (this.StateId != null)
                {
                    hashCode = (hashCode * 59) + this.StateId.GetHashCode();
                }
                if (this.StructureItems != null)
                {
                    hashCode = (hashCode * 59) + this.StructureItems.GetHashCode();
                }
                if (this.User != null)
                {
                    hashCode = (hashCode * 59) + this.User.GetHashCode();
                }
                if (this.Year != null)
                {
                    hashCode = (hashCode * 59) + this.Year.GetHashCode();
                }
                // Hash-based collections such as Dictionary and HashSet use this result. Because
                // every setter is public, changing a member after the object has been added to
                // such a collection changes this value.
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
            // Cost1Nr (string) maxLength
            if (this.Cost1Nr != null && this.Cost1Nr.Length > 36)
            {
                // Each check yields its own result, so one object can produce up to five results,
                // one per string member, in this order. The limit is inclusive: a Cost1Nr of 36
                // characters passes and one of 37 fails. Null strings are skipped, so an unset
                // Cost1Nr never fails.
                yield return new ValidationResult("Invalid value for Cost1Nr, length must be less than 36.", new[] { "Cost1Nr" });
            }

            // Cost2Nr (string) maxLength
            if (this.Cost2Nr != null && this.Cost2Nr.Length > 36)
            {
                // Cost2Nr is checked on its own against the same 36-character limit, so one call
                // can report both cost numbers together.
                yield return new ValidationResult("Invalid value for Cost2Nr, length must be less than 36.", new[] { "Cost2Nr" });
            }

            // Description (string) maxLength
            if (this.Description != null && this.Description.Length > 255)
            {
                // Description is also required by the public constructor, but only its length is
                // checked here: 255 characters pass and 256 fail. A null Description, possible
                // after JSON deserialization, is not reported.
                yield return new ValidationResult("Invalid value for Description, length must be less than 255.", new[] { "Description" });
            }

            // Keywords (string) maxLength
            if (this.Keywords != null && this.Keywords.Length > 255)
            {
                // Keywords shares the 255-character limit with Description. A null Keywords value
                // is skipped.
                yield return new ValidationResult("Invalid value for Keywords, length must be less than 255.", new[] { "Keywords" });
            }

            // ReceiptNumber (string) maxLength
            if (this.ReceiptNumber != null && this.ReceiptNumber.Length > 36)
            {
                // ReceiptNumber uses the 36-character limit. A null value is skipped.
                yield return new ValidationResult("Invalid value for ReceiptNumber, length must be less than 36.", new[] { "ReceiptNumber" });
            }

            // Ends the sequence after the five checks. When no member is too long the caller gets
            // an empty sequence, which DataAnnotations treats as valid. Because this method is an
            // iterator, the checks run only as the caller enumerates the results, and they test
            // the values the properties hold at that moment.
            yield break;
        }
    }
}
