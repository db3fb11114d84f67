/*
 * Selects between two internal API assembly versions.
 */
namespace Evdanor.RegisterCreator.Models.Enums
{
    public enum InternalApiAssembly
    {
        V1,
        V2
    }
}
