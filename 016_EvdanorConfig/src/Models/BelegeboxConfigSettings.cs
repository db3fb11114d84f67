using System;
using System.Security;

namespace Evdanor.Config.Models
{
    /// <summary>
    /// Every member starts as null or zero. Port is 0 when no value is set.
    /// </summary>
    [Serializable]
    public class BelegeboxConfigSettings
    {
        /// <summary>
        /// Der Webdav-Host der Belegebox
        /// </summary>
        public string? WebdavHost { get; set; }

        /// <summary>
        /// Der Root-Container an den belege hochgeladen werden sollen.
        /// </summary>
        public string? WebdavRoot { get; set; }

        /// <summary>
        /// Der Benutzername, der für die Verbindung genutzt wird
        /// </summary>
        public string? Username { get; set; }

        /// <summary>
        /// Das Passwort das für die Verbindung genutzt wird
        /// </summary>
        public string? Password { get; set; }

        /// <summary>
        /// Der Port der Webdav-Verbindung
        /// </summary>
        public int Port { get; set; }
    }
}
