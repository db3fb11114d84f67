/*
 * Input source kinds 0 to 4; Twain = 0 is the default.
 */
namespace Evdanor.Models.Enums.Twain
{
    public enum ScanSourceType
    {
        Twain = 0,
        Wia = 1,
        Api = 2,
        Folder = 3,
        File = 4
    }
}
