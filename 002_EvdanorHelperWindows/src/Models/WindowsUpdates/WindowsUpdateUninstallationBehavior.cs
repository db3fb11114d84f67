/*
 * Declares a class with no members, so instances carry no data.
 */
namespace Evdanor.Helper.Windows.Models.WindowsUpdates
{
    public class WindowsUpdateUninstallationBehavior
    {
    }
}
