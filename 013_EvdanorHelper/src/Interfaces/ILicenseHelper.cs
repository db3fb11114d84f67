/*
 * Contract for turning a feature id into a binary string of a requested size.
 */
namespace Evdanor.Helper.Interfaces
{
    public interface ILicenseHelper
    {
        string ConvertToFeatureBinary(ulong featureId, int requiredSize = 0);
    }
}
