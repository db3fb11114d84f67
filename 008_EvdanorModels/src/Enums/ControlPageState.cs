/*
 * Control-page switch; an unset value holds Inactive = 0.
 */
namespace Evdanor.Models.Enums
{
    public enum ControlPageState
    {
        Inactive = 0,
        Active = 1
    }
}
