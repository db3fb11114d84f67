/*
 * Contract for switching file caching on or off and capping a cached file's age in hours.
 */
namespace Evdanor.Config.Interfaces
{
    public interface ICache
    {
        bool UseCache { get; set; }

        int MaxFileAgeInHours { get; set; }
    }
}
