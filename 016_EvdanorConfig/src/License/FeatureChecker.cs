/*
 * Answers whether a feature is activated by looking it up in Configurator.EvdanorFeatures, through
 * one lazily created shared instance.
 */
using System.Linq;
using Evdanor.Config.Interfaces;
using Evdanor.Models.Enums.License;

namespace Evdanor.Config.License
{
    public class FeatureChecker : IFeatureChecker
    {
        private static IFeatureChecker _instance;
        public static IFeatureChecker Instance => _instance ??= new FeatureChecker();

        public bool HasFeature(FeatureType featureType)
        {
            // Only the first match counts; no match, or an inactive one, gives false.
            var feature = Configuration.Configurator.EvdanorFeatures.FirstOrDefault(f => f.FeatureType == featureType);
            return feature is { IsActivated: true };
        }
    }
}
