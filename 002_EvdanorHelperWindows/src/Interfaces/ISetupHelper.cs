/*
 * Contract for workstation setup tasks such as autostart, desktop links, firewall rules, Explorer
 * restarts, browser settings and Windows settings, with progress reported as text through
 * ReportProgress and as a number through ReportPercentage.
 */
using System;

namespace Evdanor.Helper.Windows.Interfaces
{
    public interface ISetupHelper
    {
        event Action<string> ReportProgress;

        event Action<uint> ReportPercentage;

        void UpdateAutostart();
        bool UpdateDesktopLinks();
        void CheckDesktopOk(string autostartFolder);
        void SetFirewallRules();
        
        void RefreshDesktop();
        
        void RestartExplorerExe(bool useElevator = false);
        void RestartExplorer();

        void DisableMsEdgeBackgroundMode();
        void SetMsEdgeStartPages();
    
        void UpdateYalv();
        void EnableMsiInstallations();
        void RemoveEdgeProfile();
        void PreventEdgeProfileCreation();

        void SetWindowsSetupAndSuggestionsWithRegistry();
    }
}
