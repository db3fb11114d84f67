namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    /// <summary>
    /// A document of the DMS REST API v2.0 as handed to callers.
    /// </summary>
    public class Document
    {
        public List<AcknowledgementUser> AcknowledgeBy { get; set; }

        public decimal? Amount { get; set; }

        public string Application { get; set; }

        public int? CaseNumber { get; set; }

        public DateTime? ChangeDateTime { get; set; }

        public bool? CheckedOut { get; set; }

        public ModelClass _Class { get; set; }

        public string CorrespondencePartnerGuid { get; set; }

        public int? CorrespondencePartnerFirmNumber { get; set; }

        public float? CostQuantity { get; set; }

        public DateTime? CostDate { get; set; }

        public string CostNumber1 { get; set; }

        public string CostNumber2 { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public AllOfDocumentCreationUser CreationUser { get; set; }

        public DateTime? DeletionDate { get; set; }

        public string Description { get; set; }

        public DocumentDomain Domain { get; set; }

        public Employee Employee { get; set; }

        public DateTime? ExportDateTime { get; set; }

        public string Extensions { get; set; }

        public DocumentFolder Folder { get; set; }

        public bool? IsBinder { get; set; }

        public bool? IsShared { get; set; }

        public DateTime? ImportDateTime { get; set; }

        public bool? Inbox { get; set; }

        public DateTime? InboxDate { get; set; }

        public string IndividualProperty1 { get; set; }

        public string IndividualProperty2 { get; set; }

        public string IndividualProperty3 { get; set; }

        public string IndividualProperty4 { get; set; }

        public decimal? IndividualProperty5 { get; set; }

        public decimal? IndividualProperty6 { get; set; }

        public bool? IndividualProperty7 { get; set; }

        public bool? IndividualProperty8 { get; set; }

        public DateTime? IndividualProperty9 { get; set; }

        public DateTime? IndividualProperty10 { get; set; }

        public DocumentIndividualReference IndividualReference1 { get; set; }

        public DocumentIndividualReference IndividualReference2 { get; set; }

        public string Keywords { get; set; }

        public int? Month { get; set; }

        public string MoreYears { get; set; }

        public Note Note { get; set; }

        public int? Number { get; set; }

        public Order Order { get; set; }

        public bool? Outbox { get; set; }

        public DateTime? OutboxDate { get; set; }

        public bool? OutboxParked { get; set; }

        public int? Priority { get; set; }

        public DocumentPropertyTemplates PropertyTemplate { get; set; }

        public bool? _ReadOnly { get; set; }

        public DateTime? ReceiptDate { get; set; }

        public string ReceiptNumber { get; set; }

        public bool? ReferenceFile { get; set; }

        public Register Register { get; set; }

        public AllOfDocumentRevisionUser RevisionUser { get; set; }

        public SecureArea SecureArea { get; set; }

        public DocumentState State { get; set; }

        public List<StructureItem> StructureItems { get; set; }

        public User User { get; set; }

        public int? Year { get; set; }

        public Guid? Id { get; set; }
    }
}
