using System;
using System.Collections.Generic;
using Evdanor.Helper.Windows.Models;

namespace Evdanor.Helper.Windows.Interfaces
{
    public interface IWindowsSecurityUpdatesCheck
    {
        /// <summary>
        /// This gives the full list of installed hotfixes. CheckRequiredUpdates returns false when
        /// the required list cannot be read and reports the names of missing ones through its out
        /// list. The IsUpdateInstalled overloads answer for a single KB name.
        /// </summary>
        List<WindowsHotfix> GetInstalledUpdates();

        /// <summary>
        /// Prüft, ob alle benötigten Windows Hotfixes installiert sind.
        /// </summary>
        /// <param name="missingHotfixes">Nicht-installierte Hotfixes.</param>
        bool CheckRequiredUpdates(out List<string> missingHotfixes);

        /// <summary>
        /// Prüft, ob ein bestimmter Windows Hotfix installiert ist.
        /// Die Funktion wird die Windows-Version automatisch erkennen, und die entsprechenden Updates suchen.
        /// </summary>
        /// <param name="kbName"></param>
        /// <returns></returns>
        bool IsUpdateInstalled(string kbName);

        /// <summary>
        /// Prüft, ob ein bestimmter Windows Hotfix installiert ist.
        /// </summary>
        /// <param name="windowsVersion"></param>
        /// <param name="kbName"></param>
        /// <returns></returns>
        bool IsUpdateInstalled(string windowsVersion, string kbName);
    }
}
