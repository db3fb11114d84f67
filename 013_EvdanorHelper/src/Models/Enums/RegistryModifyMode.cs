/*
 * Registry change kinds; Unknown is 0, so an unset value means no mode.
 */
namespace Evdanor.Helper.Models.Enums
{
    public enum RegistryModifyMode
    {
        Unknown = 0,
        Add,
        Change,
        Delete,
        CreateKeyIfNotExistsSetValue
    }
}
