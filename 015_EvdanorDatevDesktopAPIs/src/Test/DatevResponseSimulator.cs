/*
 * Part of a response simulator that keeps a required logger and a settable choice of simulator
 * data source.
 */
using Evdanor.Datev.DesktopAPIs.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Datev.DesktopAPIs.Test
{
    public partial class DatevResponseSimulator : IDatevResponseSimulator
    {
        private readonly ILogger _log;
        public SimulatorDataSource SimulatorDataSource { get; set; } = SimulatorDataSource.DatevAspApiHappe; 

        public DatevResponseSimulator(ILogger logger)
        {
            // A null logger fails construction with a plain Exception, so other members can use
            // _log without checking for null.
            _log = logger ?? throw new System.Exception("ILogger not initialized!");
        }
    }
}
