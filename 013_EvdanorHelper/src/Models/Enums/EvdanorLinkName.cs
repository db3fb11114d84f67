/*
 * Names of the known links, paired with a target to look one up.
 */
namespace Evdanor.Helper.Models.Enums
{
    public enum EvdanorLinkName
    {
        AnyDesk,
        DesktopOk,
        EvdanorX64,
        EvdanorX86,
        EvdanorPin,
        EvdanorTransfer,
        SetDpi
    }
}
