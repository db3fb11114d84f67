/*
 * Email design templates numbered implicitly, Default = 0 to Printerbox = 6.
 */
namespace Evdanor.Models.Enums.Email
{
    public enum EmailDesignTemplateName
    {
        Default,
        Custom,
        Alroren,
        Evdanor,
        EvdanorEmpty,
        EvdanorMinimal,
        Printerbox
    }
}
