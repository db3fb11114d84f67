/*
 * Classifies a Windows update as mandatory or optional.
 */
namespace Evdanor.Helper.Windows.Models.WindowsUpdates
{
    public enum WindowsUpdateType
    {
        Mandatory,
        Optional
    }
}
