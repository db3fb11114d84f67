/*
 * DMS status; an unset value reads as Unknown (0).
 */
namespace Evdanor.Models.Datev.DatevDms
{
    public enum StatusEnum
    {
        Unknown = 0,
        Inactive = 1,
        Active = 2
    }
}
