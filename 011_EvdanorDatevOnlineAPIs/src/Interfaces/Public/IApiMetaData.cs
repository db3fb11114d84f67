/*
 * Carries the tax year and category key that MyTax document uploads use.
 */
using Evdanor.Datev.OnlineAPIs.Models.Enums;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Public
{
    public interface IApiMetaData
    {
        int TaxYear { get; set; }
        string CategoryMetadataKey { get; set; }
    }
}
