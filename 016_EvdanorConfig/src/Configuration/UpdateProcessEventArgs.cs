using System;

namespace Evdanor.Config.Configuration
{
    /// <summary>
    /// Progress of VersionUpdate.UpdateXml: the step just finished out of all steps to run.
    /// </summary>
    public class UpdateProcessEventArgs : EventArgs
    {
        public int CurrentStep { get; set; }

        public int MaxSteps { get; set; }
    }
}
