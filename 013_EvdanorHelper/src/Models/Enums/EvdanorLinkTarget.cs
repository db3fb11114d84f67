/*
 * Where a link is placed: autostart, desktop or start menu.
 */
namespace Evdanor.Helper.Models.Enums
{
    public enum EvdanorLinkTarget
    {
        Autostart,
        Desktop,
        StartMenu
    }
}
