/*
 * Service change kinds; Add is 0, so an unset value reads as Add.
 */
namespace Evdanor.Helper.Models.Enums
{
    public enum WindowsServiceModifyMode
    {
        Add = 0,
        Delete,
        Start,
        Stop,
        SetStartType
    }
}
