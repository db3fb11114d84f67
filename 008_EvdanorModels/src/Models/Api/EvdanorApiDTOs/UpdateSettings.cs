/*
 * Two update behaviour flags, both false unless set, and a ToString that prints both.
 */
namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class UpdateSettings
    {
        public bool ForceUpdate { get; set; }

        public bool UpdateImmediately { get; set; }

        public override string ToString()
        {
            return $"UpdateSettings - ForceUpdate: {ForceUpdate}, UpdateImmediately: {UpdateImmediately}";
        }
    }
}
