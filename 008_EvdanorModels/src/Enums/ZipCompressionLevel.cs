/*
 * Zip compression levels; an unset value gives Optimal = 0.
 */
namespace Evdanor.Models.Enums
{
    public enum ZipCompressionLevel
    {
        Optimal = 0,
        Fastest = 1,
        NoCompression = 2
    }
}
