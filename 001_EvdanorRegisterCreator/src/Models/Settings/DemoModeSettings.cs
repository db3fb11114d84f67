using System;
using Evdanor.Models.Components;

namespace Evdanor.RegisterCreator.Models.Settings;

/// <summary>
///     Represents the settings for demo mode in the application.
/// </summary>
public class DemoModeSettings
{
    /// <summary>
    ///     Gets or sets the MyTax demo mode settings.
    /// </summary>
    /// <value>
    ///     The MyTax demo mode settings.
    /// </value>
    [Obsolete]
    public bool MyTaxDemoMode { get; set; }

    /// <summary>
    ///     Obsolete; kept for compatibility with existing configuration files.
    /// </summary>
    [Obsolete]
    public bool UoDemoMode { get; set; }

    /// <summary>
    ///     Obsolete; kept for compatibility with existing configuration files.
    /// </summary>
    [Obsolete]
    public bool MyTaxesDemoMode { get; set; }

    /// <summary>
    ///     Gets or sets the DatevMyTaxDemoStructureSettings for the DemoModeSettings.
    /// </summary>
    /// <value>
    ///     The DatevMyTaxDemoStructureSettings for the DemoModeSettings.
    /// </value>
    public DatevMyTaxDemoStructureSettings DatevMyTaxDemoStructureSettings { get; set; } =
        new DatevMyTaxDemoStructureSettings();

    /// <summary>
    ///     Gets or sets the settings for the DatevUoDemoStructure.
    /// </summary>
    public DatevUoDemoStructureSettings DatevUoDemoStructureSettings { get; set; } = new DatevUoDemoStructureSettings();

    /// <summary>
    ///     Obsolete; kept for compatibility with existing configuration files.
    /// </summary>
    [Obsolete]
    public int MyTaxesDemoConsultants { get; set; } = 1;

    /// <summary>
    ///     Obsolete; kept for compatibility with existing configuration files.
    /// </summary>
    [Obsolete]
    public int MyTaxesDemoClients { get; set; } = 1;

    /// <summary>
    ///     Obsolete; kept for compatibility with existing configuration files.
    /// </summary>
    [Obsolete]
    public int MyTaxesDemoSubCategories { get; set; } = 1;
}
