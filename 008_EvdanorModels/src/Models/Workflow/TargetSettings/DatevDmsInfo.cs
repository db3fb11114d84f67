namespace Evdanor.Models.Models.Workflow.TargetSettings;

/// <summary>
/// Id and display name of the DMS client chosen for a workflow.
/// </summary>
public class DatevDmsClientInfo
{
    public string Id { get; set; }
    public string Name { get; set; }
}

public class DatevDmsDomainInfo
{
    public string Id { get; set; }
    public string Name { get; set; }
}

public class DatevDmsFolderInfo
{
    public string Id { get; set; }
    public string Name { get; set; }
}

public class DatevDmsRegisterInfo
{
    public string Id { get; set; }
    public string Name { get; set; }
}

public class DatevDmsPropertyTemplateInfo
{
    public string Id { get; set; }
    public string Name { get; set; }
}
