using System;

namespace Evdanor.Config.Models
{
    /// <summary>
    /// CPU usage limits; CoresAvailable is read from the machine each time an instance is created.
    /// </summary>
    public class PerformanceSettings
    {
        public int CoresAvailable { get; set; }
        public int UseMaxCores { get; set; }
        public bool AutoLimitCores { get; set; }
        public int LimitCoresCount { get; set; }
        public bool EnableMulticoreDocumentCreation { get; set; }
        public bool EnableMulticoreDocumentProcessing { get; set; }

        /// <summary>
        /// When true, top-level startup groups are executed in parallel.
        /// </summary>
        public bool StartupGroupsExecuteParallel { get; set; }

        /// <summary>
        /// When true, tasks inside a startup group are executed in parallel.
        /// </summary>
        public bool StartupGroupTasksExecuteParallel { get; set; }

        /// <summary>
        /// Maximum number of parallel startup group tasks when group task parallelization is enabled.
        /// </summary>
        public int MaxStartupGroupTaskConcurrency { get; set; }

        /// <summary>
        /// Configured maximum parallel processing count for evdanor.Ra.
        /// 1 = sequential, 2..n = fixed parallelism (clamped to CPU cores).
        /// </summary>
        public int EvdanorRaParallelProcessingCount { get; set; }

        public PerformanceSettings()
        {
            // A value loaded later may replace this, so it can differ from the current machine.
            CoresAvailable = Environment.ProcessorCount;
            // One core is left free, but the value is never below 1; 8 cores give 7, and 1 core
            // gives 1.
            UseMaxCores = Math.Max(1, CoresAvailable - 1);
            AutoLimitCores = true;
            LimitCoresCount = 2;
            StartupGroupsExecuteParallel = false;
            StartupGroupTasksExecuteParallel = false;
            MaxStartupGroupTaskConcurrency = 2;
        }
    }
}
