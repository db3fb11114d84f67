/*
 * DMS party type; an unset value reads as Unknown (0).
 */
namespace Evdanor.Models.Datev.DatevDms
{
    public enum TypeEnum
    {
        Unknown = 0,
        Naturalperson = 1,
        Individualenterprise = 2,
        Legalperson = 3
    }
}
