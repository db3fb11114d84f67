/*
 * Starts at 1, so an unset value of 0 matches no member.
 */
namespace Evdanor.Helper.Models.Enums
{
    public enum FilenameTarget
    {
        Filesystem = 1,
        Datev = 2
    }
}
