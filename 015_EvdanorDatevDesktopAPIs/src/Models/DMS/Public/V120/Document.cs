/*
 * Holds one document's metadata as a mutable set of properties, almost all nullable, with no
 * validation anywhere. An instance is built either empty through the parameterless constructor and
 * then filled through the setters, or in one call through the all-optional constructor, which
 * copies each argument straight into the property of the same name. ToString renders every
 * property in declaration order as one indented "Name: value" line inside a "class Document {" …
 * "}" block, so adding or moving a property means updating the constructor and ToString by hand to
 * keep the three lists in step.
 */
using Evdanor.Models.Datev.DatevDms;
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V120
{
    public class Document
    {
        #region Properties
        /// <summary>
        /// Every initializer here is default!, which leaves the property null; the ! only silences
        /// nullable warnings. It therefore matters for the reference properties declared without ?,
        /// namely Class, Domain, Folder, IndividualReference1, IndividualReference2 and Register,
        /// which still start out null and must be checked before their members are read.
        /// </summary>
        public decimal? Amount { get; set; } = default!;

        public string? Application { get; set; } = default!;

        public int? CaseNumber { get; set; } = default!;

        public DateTime? ChangeDateTime { get; set; } = default!;

        public bool? CheckedOut { get; set; } = default!;

        /// <summary>
        /// Declared non-nullable, but the parameterless constructor leaves it null and the other
        /// constructor assigns a Class? argument, so null is possible here after either
        /// constructor.
        /// </summary>
        public Class Class { get; set; } = default!;
        public string? CorrespondencePartnerGuid { get; set; } = default!;

        public int? CorrespondencePartnerFirmNumber { get; set; } = default!;
        /// <summary>
        /// CostAmount is a float while Amount is a decimal, so cost values carry binary
        /// floating-point rounding: 0.1f is stored as roughly 0.100000001, whereas 0.1m in Amount
        /// is exact.
        /// </summary>
        public float? CostAmount { get; set; } = default!;

        public DateTime? CostDate { get; set; } = default!;

        public string? Cost1Nr { get; set; } = default!;

        public string? Cost2Nr { get; set; } = default!;

        public DateTime? CreateDateTime { get; set; } = default!;

        public DmsUser? CreationUser { get; set; } = default!;

        public string? Description { get; set; } = default!;

        public DocumentDomain Domain { get; set; } = default!;

        public int? EmployeeNr { get; set; } = default!;

        public DateTime? ExportDateTime { get; set; } = default!;

        public string? Extensions { get; set; } = default!;

        public DocumentFolder Folder { get; set; } = default!;

        public bool? IsVorgangsmappe { get; set; } = default!;

        public DateTime? ImportDateTime { get; set; } = default!;

        public bool? Inbox { get; set; } = default!;

        public DateTime? InboxDate { get; set; } = default!;

        public string? IndividualProperty1 { get; set; } = default!;

        public string? IndividualProperty2 { get; set; } = default!;

        public string? IndividualProperty3 { get; set; } = default!;

        public string? IndividualProperty4 { get; set; } = default!;

        public decimal? IndividualProperty5 { get; set; } = default!;

        public decimal? IndividualProperty6 { get; set; } = default!;

        public bool? IndividualProperty7 { get; set; } = default!;

        public bool? IndividualProperty8 { get; set; } = default!;

        public DateTime? IndividualProperty9 { get; set; } = default!;

        public DateTime? IndividualProperty10 { get; set; } = default!;

        public DocumentIndividualReference IndividualReference1 { get; set; } = default!;

        public DocumentIndividualReference IndividualReference2 { get; set; } = default!;

        public string? Keywords { get; set; } = default!;

        /// <summary>
        /// Month and Year are plain int? values with no range check; a Month of 13 or 0 is stored
        /// as given.
        /// </summary>
        public int? Month { get; set; } = default!;

        public string? MoreYears { get; set; } = default!;

        public string? NoteNetto { get; set; } = default!;

        public int? Number { get; set; } = default!;

        public int? Order { get; set; } = default!;

        public int? OrderYear { get; set; } = default!;

        public bool? Outbox { get; set; } = default!;

        public DateTime? OutboxDate { get; set; } = default!;

        public bool? OutboxParked { get; set; } = default!;

        public int? Priority { get; set; } = default!;

        /// <summary>
        /// ReadOnly, like CheckedOut, is only a stored flag; nothing in this class blocks the
        /// setters when it is true.
        /// </summary>
        public bool? ReadOnly { get; set; } = default!;

        public DateTime? ReceiptDate { get; set; } = default!;

        public string? ReceiptNumber { get; set; } = default!;

        public bool? ReferenceFile { get; set; } = default!;

        public Register Register { get; set; } = default!;

        public DmsUser? RevisionUser { get; set; } = default!;

        public bool? ShowNote { get; set; } = default!;

        public int? StateId { get; set; } = default!;

        public DmsUser? User { get; set; } = default!;

        public int? Year { get; set; } = default!;

        public Guid? Id { get; set; } = default!;
        #endregion

        /// <summary>
        /// Leaves every property null. new Document() binds here rather than to the
        /// optional-parameter constructor, because C# prefers the overload that needs no default
        /// arguments filled in.
        /// </summary>
        public Document()
        {
        }

        /// <summary>
        /// Copies each argument into the property of the same name with no checks; an argument left
        /// out stays default, which is null for every parameter here. Named arguments set a subset,
        /// e.g. new Document(amount: 12.5m, number: 7) gives Amount 12.5, Number 7 and null
        /// everywhere else. The parameter for Class is spelled _class because class is a C#
        /// keyword. The Class?, DocumentDomain?, DocumentFolder?, DocumentIndividualReference? and
        /// Register? parameters flow into properties declared non-nullable, so those may be null
        /// after construction.
        /// </summary>
        public Document(decimal? amount = default, string? application = default, int? caseNumber = default, DateTime? changeDateTime = default, bool? checkedOut = default, Class? _class = default, string? correspondencePartnerGuid = default, int? correspondencePartnerFirmNumber = default, float? costAmount = default, DateTime? costDate = default, string? cost1Nr = default, string? cost2Nr = default, DateTime? createDateTime = default, DmsUser? creationUser = default, string? description = default, DocumentDomain? domain = default, int? employeeNr = default, DateTime? exportDateTime = default, string? extensions = default, DocumentFolder? folder = default, bool? isVorgangsmappe = default, DateTime? importDateTime = default, bool? inbox = default, DateTime? inboxDate = default, string? individualProperty1 = default, string? individualProperty2 = default, string? individualProperty3 = default, string? individualProperty4 = default, decimal? individualProperty5 = default, decimal? individualProperty6 = default, bool? individualProperty7 = default, bool? individualProperty8 = default, DateTime? individualProperty9 = default, DateTime? individualProperty10 = default, DocumentIndividualReference? individualReference1 = default, DocumentIndividualReference? individualReference2 = default, string? keywords = default, int? month = default, string? moreYears = default, string? noteNetto = default, int? number = default, int? order = default, int? orderYear = default, bool? outbox = default, DateTime? outboxDate = default, bool? outboxParked = default, int? priority = default, bool? readOnly = default, DateTime? receiptDate = default, string? receiptNumber = default, bool? referenceFile = default, Register? register = default, DmsUser? revisionUser = default, bool? showNote = default, int? stateId = default, DmsUser? user = default, int? year = default, Guid? id = default)
        {
            this.Amount = amount;
            this.Application = application;
            this.CaseNumber = caseNumber;
            this.ChangeDateTime = changeDateTime;
            this.CheckedOut = checkedOut;
            this.Class = _class;
            this.CorrespondencePartnerGuid = correspondencePartnerGuid;
            this.CorrespondencePartnerFirmNumber = correspondencePartnerFirmNumber;
            this.CostAmount = costAmount;
            this.CostDate = costDate;
            this.Cost1Nr = cost1Nr;
            this.Cost2Nr = cost2Nr;
            this.CreateDateTime = createDateTime;
            this.CreationUser = creationUser;
            this.Description = description;
            this.Domain = domain;
            this.EmployeeNr = employeeNr;
            this.ExportDateTime = exportDateTime;
            this.Extensions = extensions;
            this.Folder = folder;
            this.IsVorgangsmappe = isVorgangsmappe;
            this.ImportDateTime = importDateTime;
            this.Inbox = inbox;
            this.InboxDate = inboxDate;
            this.IndividualProperty1 = individualProperty1;
            this.IndividualProperty2 = individualProperty2;
            this.IndividualProperty3 = individualProperty3;
            this.IndividualProperty4 = individualProperty4;
            this.IndividualProperty5 = individualProperty5;
            this.IndividualProperty6 = individualProperty6;
            this.IndividualProperty7 = individualProperty7;
            this.IndividualProperty8 = individualProperty8;
            this.IndividualProperty9 = individualProperty9;
            this.IndividualProperty10 = individualProperty10;
            this.IndividualReference1 = individualReference1;
            this.IndividualReference2 = individualReference2;
            this.Keywords = keywords;
            this.Month = month;
            this.MoreYears = moreYears;
            this.NoteNetto = noteNetto;
            this.Number = number;
            this.Order = order;
            this.OrderYear = orderYear;
            this.Outbox = outbox;
            this.OutboxDate = outboxDate;
            this.OutboxParked = outboxParked;
            this.Priority = priority;
            this.ReadOnly = readOnly;
            this.ReceiptDate = receiptDate;
            this.ReceiptNumber = receiptNumber;
            this.ReferenceFile = referenceFile;
            this.Register = register;
            this.RevisionUser = revisionUser;
            this.ShowNote = showNote;
            this.StateId = stateId;
            this.User = user;
            this.Year = year;
            this.Id = id;
        }

        /// <summary>
        /// Nullable value-type properties have no matching typed StringBuilder.Append overload, so
        /// they go through Append(object), and a null property prints nothing after its label: an
        /// unset Amount yields the line "  Amount: " followed by the line break, while 12.5m yields
        /// "  Amount: 12.5" with the decimal separator of the current culture. Dates are formatted
        /// by the current culture too, and reference-typed members such as Class, CreationUser or
        /// Folder contribute whatever their own ToString returns.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // Each line ends with a bare \n rather than Environment.NewLine, so the output is the
            // same on every platform.
            sb.Append("class Document {\n");
            sb.Append("  Amount: ").Append(Amount).Append("\n");
            sb.Append("  Application: ").Append(Application).Append("\n");
            sb.Append("  CaseNumber: ").Append(CaseNumber).Append("\n");
            sb.Append("  ChangeDateTime: ").Append(ChangeDateTime).Append("\n");
            // bool? values print as True or False, capitalized, or as nothing when null.
            sb.Append("  CheckedOut: ").Append(CheckedOut).Append("\n");
            sb.Append("  Class: ").Append(Class).Append("\n");
            sb.Append("  CorrespondencePartnerGuid: ").Append(CorrespondencePartnerGuid).Append("\n");
            sb.Append("  CorrespondencePartnerFirmNumber: ").Append(CorrespondencePartnerFirmNumber).Append("\n");
            // A float prints with its shortest round-trip form, so 0.1f shows as 0.1 even though
            // the stored value is not exact.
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
            sb.Append("  Inbox: ").Append(Inbox).Append("\n");
            sb.Append("  InboxDate: ").Append(InboxDate).Append("\n");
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
            sb.Append("  User: ").Append(User).Append("\n");
            sb.Append("  Year: ").Append(Year).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            // The result always has one line per property plus the header and closing lines, even
            // when every value is null.
            return sb.ToString();
        }
    }
}
