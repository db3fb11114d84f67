/*
 * Contract for a Windows Update client whose methods follow the update stages of initialisation,
 * search, download and install, passing results back through out lists or a task.
 */
using Evdanor.Helper.Windows.Models.WindowsUpdates;
using System.Collections.Generic;
using System.Threading.Tasks;
using Vanara.WindowsUpdate;

namespace Evdanor.Helper.Windows.Interfaces
{
    public interface IWindowsUpdateClient
    {
        void Init();

        /// <summary>
        /// This overload also takes installer options for source prompts, closing applications and
        /// quiet mode.
        /// </summary>
        void Init(bool installerAllowSourcePrompts, bool installerAttemptCloseAppsIfNecessary,
        bool installerForceQuiet);

        void DetectWua();
        bool Search(out WindowsUpdatesCheckResult windowsUpdatesCheckResult);

        bool Download(out List<WindowsUpdatesDownloadResult> windowsUpdatesDownloadResults);
        Task<List<WindowsUpdatesDownloadResult>> DownloadAsync();
        int Install(out List<WindowsUpdatesInstallationResult> windowsUpdatesInstallationResults);
    }
}
