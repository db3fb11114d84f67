/*
 * Evdanor API environment; Live = 0 is the default value.
 */
namespace Evdanor.Models.Enums.Api
{
    public enum EvdanorApiEnvironment
    {
        Live = 0,
        Stage = 1,
        Local = 2,
        Custom = 3
    }
}
