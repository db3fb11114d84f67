namespace Evdanor.Helper.Installer.Models.Enums;

/// <summary>
/// Selects which installer the factory creates; members are numbered by position, so inserting one
/// shifts every value after it.
/// </summary>
public enum InstallerPackage
{
    DatevSiPa
    , SetDpi
    , WebView2Runtime
    , CanonDrG2Driver
    , CanonDrG2Firmware
    , CanonDrUnificationTool
    , EvdanorElevator
    , EvdanorUpdater
    , EvdanorOsirisPredict
    , PsWindowsUpdates
    , DatevSecurePasswd
    , DotNetRuntime
    , DotNetAspRuntime
    , EvdanorPin
    , AnyDesk
    , RustDeskClient
    , MsEdge
    , Terra
    , NotepadPlusPlus
    /// <summary>
    /// a small tool to check the secure boot status
    /// </summary>
    , SecureBootChecker
}
