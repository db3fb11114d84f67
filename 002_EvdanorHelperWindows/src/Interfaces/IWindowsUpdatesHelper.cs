using Evdanor.Helper.Models;
using Evdanor.Helper.Windows.Models.WindowsUpdates;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evdanor.Helper.Windows.Interfaces
{
    /// <summary>
    /// CheckUpdates only searches. TryInstallUpdates installs what an earlier search found.
    /// InstallUpdates searches and installs in one call. Both install methods return the list of
    /// installed updates.
    /// </summary>
    public interface IWindowsUpdatesHelper
    {
        /// <summary>
        /// Prüft, ob das PSWindowsUpdate Module in PowerShell installiert ist.
        /// </summary>
        /// <returns>True, wenn das PSWindowsUpdate Module installiert ist, sonst false.</returns>
        bool CheckIfModuleExists();

        /// <summary>
        /// Installiert das PSWindowsUpdate-Modul für PowerShell. 
        /// Dabei wird bei Bedarf ein NuGet-Anbieter gesucht und installiert,
        /// falls er nicht bereits vorhanden ist.
        /// </summary>
        /// <returns>Gibt true zurück, wenn die Installation erfolgreich abgeschlossen wurde.</returns>
        /// <exception cref="ApplicationException"></exception>
        bool InstallModule();

        /// <summary>
        /// This is the synchronous form of TryStartWindowsUpdatesServiceAsync. It returns nothing,
        /// so callers cannot tell whether the service started.
        /// </summary>
        void TryStartWindowsUpdatesService();

        /// <summary>
        /// Versucht, den Windows-Dienst wuauserv (Windows Update) zu starten. 
        /// </summary>
        Task TryStartWindowsUpdatesServiceAsync();

        /// <summary>
        /// Prüft auf verfügbare Windows-Updates (ohne Install).
        /// </summary>
        /// <returns></returns>
        WindowsUpdatesCheckResult CheckUpdates();

        /// <summary>
        /// Versucht, vorher zu suchende Windows-Updates zu installieren.
        /// </summary>
        /// <returns>Eine Liste von den installierten Updates.</returns>
        List<WindowsUpdatesInstallationResult> TryInstallUpdates();

        /// <summary>
        /// Sucht und installiert die verfügbaren Windows-Updates.
        /// </summary>
        /// <returns>Eine Liste von den installierten Updates.</returns>
        List<WindowsUpdatesInstallationResult> InstallUpdates();
    }
}
