using System;
using Evdanor.Models.Components;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Enums.Datev;
using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models.Settings;

/// <summary>
///     Represents the settings for Datev connection and operations.
/// </summary>
public class DatevSettings
{
    /// <summary>
    ///     Obsolete; kept for compatibility with existing configuration files.
    /// </summary>
    [Obsolete]
    public InternalApiAssembly InternalApiAssembly { get; set; }

    /// <summary>
    ///     Gets or sets the authentication mode for the DATEV API.
    /// </summary>
    /// <value>
    ///     The authentication mode for the DATEV API.
    /// </value>
    public DatevAuthenticationMode AuthenticationMode { get; set; }

    /// <summary>
    ///     Gets or sets the DatevEndPointMode value of the DatevSettings object.
    /// </summary>
    public DatevEndPointMode DatevEndPointMode { get; set; }

    /// <summary>
    ///     Gets or sets the demo mode settings.
    /// </summary>
    /// <value>
    ///     The demo mode settings.
    /// </value>
    public DemoModeSettings DemoModeSettings { get; set; }

    /// <summary>
    ///     True when the QR code should contain the complete client information (for identification in tablet app), false for
    ///     default identification number compatibility.
    /// </summary>
    [Obsolete]
    public bool QrCodeWithFullClientInformation
    {
        // The getter always returns true and the setter discards input, so old configuration files
        // still deserialize but the stored value has no effect.
        get => true;
        set { }
    }

    /// <summary>
    ///     True when the information around the QR code is the short variant, false for default variant of text.
    /// </summary>
    [Obsolete]
    public bool QrCodeUseShortInformationVariants
    {
        // Same as above: fixed true, setter ignores what is written.
        get => true;
        set { }
    }

    /// <summary>
    ///     Gets or sets the DATEV Document Management System settings.
    /// </summary>
    public DatevDmsSettings DatevDmsSettings { get; set; }

    /// <summary>
    ///     Gets or sets the authentication browser to be used.
    /// </summary>
    /// <value>The authentication browser.</value>
    public AuthenticationBrowser AuthenticationBrowser { get; set; } = AuthenticationBrowser.SystemDefault;

    /// <summary>
    ///     Gets or sets a boolean indicating whether to move unsorted documents to the last position on register.
    /// </summary>
    public bool MoveRegisterUnsortedDocumentsOnLastPosition { get; set; } = true;

    /// <summary>
    ///     Represents the settings for Datev authentication and API interaction.
    /// </summary>
    public DatevSettings()
    {
        // Both nested settings are created here so a freshly built or partially deserialized
        // object never exposes them as null.
        DemoModeSettings = new DemoModeSettings();
        DatevDmsSettings = new DatevDmsSettings();
    }
}
