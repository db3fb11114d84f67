/*
 * Per-target settings: a base holding an optional delete flag and subclasses carrying the client,
 * consultant, document and folder identifiers each target kind needs.
 */
namespace Evdanor.Models.Models.Workflow.TargetSettings;

public class WorkflowTargetSettings
{
    /// <summary>
    /// Nullable, so three states are kept: null means not set, which differs from an explicit
    /// false.
    /// </summary>
    public bool? DeleteRegisterPage { get; set; }
}

public class DatevUoWorkflowTargetSettings : WorkflowTargetSettings
{
    public string ClientId { get; set; }
    public string ClientNumber { get; set; }
    public string ConsultantNumber { get; set; }
    public string DocumentType { get; set; }
}

public class DatevMyTaxWorkflowTargetSettings : WorkflowTargetSettings
{
    public string ClientId { get; set; }
    public string ClientNumber { get; set; }
    public string ConsultantNumber { get; set; }
    public string BaseNumber { get; set; }
    public string TaxYear { get; set; }
    public string BelegTyp { get; set; }
}

public class DatevDmsWorkflowTargetSettings : WorkflowTargetSettings
{
    /// <summary>
    /// Each info object is created with target-typed new(), so none is null on a fresh instance;
    /// the id strings below are separate values and start null.
    /// </summary>
    public DatevDmsClientInfo DatevClientInfo { get; set; } = new();
    public DatevDmsDomainInfo DomainInfo { get; set; } = new();
    public DatevDmsFolderInfo FolderInfo { get; set; } = new();
    public DatevDmsRegisterInfo RegisterInfo { get; set; } = new();
    public DatevDmsPropertyTemplateInfo PropertyTemplateInfo { get; set; } = new();
    public string DatevClientId { get; set; }
    public string DomainId { get; set; }
    public string FolderId { get; set; }
    public string RegisterId { get; set; }
    public string PropertyTemplateId { get; set; }
    /// <summary>
    /// Only the five id strings appear in this text, not the info objects.
    /// </summary>
    public override string ToString()
    {
        return $"DatevDmsWorkflowTargetSettings - DatevClientId: '{DatevClientId}', DomainId: '{DomainId}', FolderId: '{FolderId}', RegisterId: '{RegisterId}', PropertyTemplateId: '{PropertyTemplateId}'";
    }
}
