/*
 * Contract that reports whether a given license feature type is available.
 */
using Evdanor.Models.Enums.License;

namespace Evdanor.Config.Interfaces
{
    public interface IFeatureChecker
    {
        bool HasFeature(FeatureType featureType);
    }
}
