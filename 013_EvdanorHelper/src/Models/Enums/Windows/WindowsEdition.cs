/*
 * Windows generation, with Unknown at 0 for an unset value.
 */
namespace Evdanor.Helper.Models.Enums.Windows
{
    public enum WindowsEdition
    {
        Unknown = 0,
        Windows10,
        Windows11
    }
}
