/*
 * Lists packages by implicit values from 0 to 20. Some members carry a Description attribute whose
 * text differs from the identifier, while the rest have none.
 */
using System.ComponentModel;

namespace Evdanor.Models.Models.Api
{
    /// <summary>
    /// Enum Packages
    /// </summary>
    /// <seealso cref="System.IConvertible" />
    /// <seealso cref="System.IFormattable" />
    public enum Packages
    {
        /// <summary>
        /// Values are implicit, so inserting a member shifts every later value, and stored or
        /// transmitted integers would then map to different packages.
        /// </summary>
        DatevSiPa,
        SetDpi,
        WebView2Runtime,
        CanonDrG2Driver,
        CanonDrG2Firmware,
        CanonDrUnificationTool,
        EvdanorElevator,
        EvdanorUpdater,
        [Description("PSWindowsUpdate-Modul")]
        PsWindowsUpdates,
        DatevSecurePasswd,
        DotNetRuntime,
        DotNetAspRuntime,
        TeamViewerX86,
        TeamViewerX64,
        MicrosoftEdgeUserData,
        [Description("evdanor. Pin")]
        EvdanorPin,
        AnyDesk,
        MsEdge,
        [Description("RustDesk Fernwartungs-Client")]
        RustDeskClient,
        Terra,
        [Description("Notepad++")]
        NotepadPlusPlus
    }
}
