/*
 * Chooses DATEV production or sandbox endpoints; Production = 0 is the default.
 */
namespace Evdanor.Models.Enums.Api
{
    public enum DatevEndPointMode
    {
        Production = 0,
        Sandbox = 1
    }
}
