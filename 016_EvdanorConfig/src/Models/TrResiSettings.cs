/*
 * Option bag in which IsEnabled starts false while every bool from PreventTransferDeletion to
 * EnableTransfervermerk starts true; both sample rates default to 100 and ScannerSettingsAccess to
 * AdminOnly.
 */
using Evdanor.Models.Enums.Api;

namespace Evdanor.Config.Models;

public class TrResiSettings
{
    /// <summary>
    /// This and the four members below have no initialiser and take their type's default value.
    /// </summary>
    public bool IsEnabled { get; set; }
    public TrResiSecurityLevel SecurityLevel { get; set; }
    public VisualCheckDisplayMode VisualCheckDisplayMode { get; set; }
    public bool EnableFourEyesPrinciple { get; set; }
    public TrResiEmailRestriction EmailRestriction { get; set; }
    
    public bool PreventTransferDeletion { get; set; } = true;
    public bool RequirePdfOnly { get; set; } = true;
    public bool DisableCustomWorkflow { get; set; } = true;
    public bool DisableAutoFinish { get; set; } = true;
    public bool EnableAuditLog { get; set; } = true;
    public bool EnableVisualCheck { get; set; } = true;
    public int VisualCheckSampleRate { get; set; } = 100;
    public bool EnableTransfervermerk { get; set; } = true;
    public TrResiAccessLevel ScannerSettingsAccess { get; set; } = TrResiAccessLevel.AdminOnly;
    public int FourEyesSampleRate { get; set; } = 100;
}
