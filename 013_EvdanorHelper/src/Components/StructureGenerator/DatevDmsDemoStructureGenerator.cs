/*
 * Builds a fixed demo DMS structure: one default DATEV user, two default clients, and three
 * domains with ids 1 to 3 named "Test Domain 1" to "Test Domain 3".
 */
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Components;
using Evdanor.Models.Datev.DatevDms;

namespace Evdanor.Helper.Components.StructureGenerator
{
    internal class DatevDmsDemoStructureGenerator
    {
        private readonly ILogger _log;

        public DatevDmsDemoStructureGenerator(ILogger logger)
        {
            _log = logger ?? throw new System.Exception("ILogger not initialized!");
        }

        public DmsStructure Generate(DatevDmsDemoStructureSettings demoStructureSettings)
        {
            _log.Info($"Generate()");

            // Every call returns a new, independent DmsStructure with the same fixed content.
            return new DmsStructure
            {
                DatevUsers =
                {
                    new ScimDatevUser()
                },

                DmsClients =
                {
                    new DmsClient(),
                    new DmsClient()
                },

                DmsDomains =
                {
                    new DmsDomain(1, "Test Domain 1"),
                    new DmsDomain(2, "Test Domain 2"),
                    new DmsDomain(3, "Test Domain 3")
                }
            };
        }
    }
}
