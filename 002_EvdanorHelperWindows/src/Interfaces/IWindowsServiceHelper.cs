using Evdanor.Helper.Models;
using Evdanor.Helper.Models.Enums;
using Evdanor.Models.Enums.Helper;
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Threading.Tasks;

namespace Evdanor.Helper.Windows.Interfaces
{
    /// <summary>
    /// Start and stop come in sync and async pairs with the same defaults: no waiting and a null
    /// timeout. All of them take the service name, not the display name.
    /// </summary>
    public interface IWindowsServiceHelper
    {
        /// <summary>
        /// Gibt an, ob Evdanor.Elevator verwendet werden soll, wenn vorhanden
        /// </summary>
        bool UseEvdanorElevator { get; set; }

        /// <summary>
        /// Startet einen Windows-Dienst
        /// </summary>
        /// <param name="serviceName">Dienstname (nicht Anzeigename)</param>
        /// <param name="waitForStatus">Wartet der Dienst auf tatsächliche Startvorgang</param>
        /// <param name="timeout">Wartezeit für Starten</param>
        /// <returns></returns>
        bool StartService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null);

        /// <summary>
        /// Startet asynchron einen Windows-Dienst
        /// </summary>
        /// <param name="serviceName">Dienstname (nicht Anzeigename)</param>
        /// <param name="waitForStatus">Wartet der Dienst auf tatsächliche Startvorgang</param>
        /// <param name="timeout">Wartezeit für Starten</param>
        /// <returns></returns>
        Task<bool> StartServiceAsync(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null);

        /// <summary>
        /// Stoppt einen Windows-Dienst (alle abhängige Dienste werden ebenfalls gestoppt)
        /// </summary>
        /// <param name="serviceName">Dienstname (nicht Anzeigename)</param>
        /// <param name="waitForStatus">Wartet der Dienst auf tatsächliche Stoppvorgang</param>
        /// <param name="timeout">Wartezeit für Stoppen</param>
        /// <returns></returns>
        bool StopService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null);

        /// <summary>
        /// Stoppt asynchron einen Windows-Dienst (alle abhängige Dienste werden ebenfalls gestoppt)
        /// </summary>
        /// <param name="serviceName">Dienstname (nicht Anzeigename)</param>
        /// <param name="waitForStatus">Wartet der Dienst auf tatsächliche Stoppvorgang</param>
        /// <param name="timeout">Wartezeit für Stoppen</param>
        /// <returns></returns>
        Task<bool> StopServiceAsync(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null);

        /// <summary>
        /// Listet alle Diensten auf der Systemebene
        /// </summary>
        /// <returns></returns>
        List<string> GetServiceNames();

        /// <summary>
        /// Prüft, ob ein Dienst installiert ist
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        bool DetectWindowsService(string serviceName);

        /// <summary>
        /// Installiert einen Dienst
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="binPath"></param>
        /// <param name="displayName"></param>
        /// <param name="description"></param>
        /// <param name="scStartType"></param>
        /// <returns></returns>
        bool InstallWindowsService(string serviceName, string binPath, string displayName, string description = null, ScStartType scStartType = ScStartType.Demand);

        /// <summary>
        /// This sets the description of an existing service. InstallWindowsService also accepts
        /// one, defaulting to null. A false result reports failure.
        /// </summary>
        bool TrySetDescription(string serviceName, string description);

        /// <summary>
        /// This changes the start type after installation. InstallWindowsService otherwise sets it
        /// once and defaults to Manual.
        /// </summary>
        bool TrySetStartType(string serviceName, ScStartType scStartType);

        /// <summary>
        /// Tries to uninstall the Windows Service
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns>Returns false, if the service is currently running or does not exist.</returns>
        bool UninstallWindowsService(string serviceName);

        /// <summary>
        /// This is the bool-returning counterpart of UninstallWindowsService, whose contract gives
        /// false for a running or missing service.
        /// </summary>
        bool TryUninstallWindowsService(string serviceName);

        /// <summary>
        /// Gibt den aktuellen Zustand des angegebenen Systemdienstes zurück.
        /// </summary>
        /// <param name="serviceName">Name des Dienstes</param>
        /// <returns>Zustand des Dienstes.</returns>
        WindowsServiceState GetWindowsServiceState(string serviceName);

        /// <summary>
        /// Null stands for a start type that could not be read, so callers must test for a value
        /// before using it.
        /// </summary>
        ScStartType? TryGetServiceStartType(string serviceName);

        /// <summary>
        /// This takes the same arguments as TrySetStartType; the result tells the caller whether
        /// the start type was applied.
        /// </summary>
        bool TrySetServiceStartType(string serviceName, ScStartType scStartType);
    }
}
