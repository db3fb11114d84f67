/*
 * Two timeout fields defaulting to 60 and 15 seconds; TransferConfigSettings raises the first to
 * 600.
 */
using System;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Models
{
    [Serializable]
    public class WinScpSettings
    {
        public WinScpSettings()
        { }

        #region Properties

        public int TimeoutInSeconds                 = 60;
        public int ServerResponseTimeoutInSeconds   = 15;

        #endregion

    }

}
