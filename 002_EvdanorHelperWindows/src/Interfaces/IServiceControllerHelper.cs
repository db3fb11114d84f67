using System;

namespace Evdanor.Helper.Windows.Interfaces
{
    public interface IServiceControllerHelper
    {
        /// <summary>
        /// Versucht, einen Windows-Dienst zu starten.
        /// </summary>
        /// <param name="serviceName">Name des Dienstes.</param>
        /// <param name="waitForStatus">Warten, bis der Dienst in den Zustand "gestartet" wechselt.</param>
        /// <param name="timeout">Timeout für das Warten auf den Zustand.</param>
        /// <returns>True, wenn der Dienst erfolgreich gestartet wird, sonst false.</returns>
        bool TryStartService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null);
        
        /// <summary>
        /// Versucht, einen Windows-Dienst zu stoppen.
        /// </summary>
        /// <param name="serviceName">Name des Dienstes.</param>
        /// <param name="waitForStatus">Warten, bis der Dienst in den Zustand "gestoppt" wechselt.</param>
        /// <param name="timeout">Timeout für das Warten auf den Zustand.</param>
        /// <returns>True, wenn der Dienst erfolgreich gestoppt wird.</returns>
        bool TryStopService(string serviceName, bool waitForStatus = false, TimeSpan? timeout = null);

        /// <summary>
        /// Versucht, den StartType eines Windows-Dienstes auszulesen.
        /// </summary>
        /// <param name="serviceName">Name des Dienstes.</param>
        /// <returns>StartType des Dienstes.</returns>
        Evdanor.Helper.Models.Enums.ScStartType? TryGetServiceStartType(string serviceName);
    }
}
