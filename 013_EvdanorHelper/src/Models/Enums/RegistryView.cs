/*
 * Registry view selection, with Default at 0 as the value an unset field gets.
 */
namespace Evdanor.Helper.Models.Enums
{
    public enum RegistryView
    {
        Default = 0,
        Registry64 = 1,
        Registry32 = 2
    }
}
