/*
 * Text enhancement settings 0 to 3; Inactive = 0 is the default.
 */
namespace Evdanor.Models.Enums.Twain
{
    public enum TwainTextEnhancement
    {
        Inactive = 0,
        Active = 1,
        FrontOnly = 2,
        ActiveLimit = 3
    }
}
