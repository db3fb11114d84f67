using System;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Models
{
    [Serializable]
    public class DatevDmsSettings 
    {
        public DatevDmsSettings()
        {
                
        }

        /// <summary>
        /// Neither constructor touches DmsServer1 or DmsServer2; they keep their initial values.
        /// </summary>
        public DatevDmsSettings(string hostname, int port, string username, string password)
        {
            Hostname = hostname;
            Port     = port;
            Username = username;
            Password = password;
        }

        /// <summary>
        /// Also fills the obsolete Hostname2. DmsServer2 is not set from hostname2.
        /// </summary>
        public DatevDmsSettings(string hostname1, string hostname2, int port, string username, string password)
        {
            Hostname  = hostname1;
            Hostname2 = hostname2;
            Port      = port;
            Username  = username;
            Password  = password;
        }

        /// <summary>
        /// Server 1 der Konfiguration
        /// </summary>
        public DmsServer DmsServer1 { get; set; } = new DmsServer(1);

        /// <summary>
        /// Defaults to "https" unless set.
        /// </summary>
        public string Protocol { get; set; } = "https";

        /// <summary>
        /// Server 2 der Konfiguration
        /// </summary>
        public DmsServer DmsServer2 { get; set; }

        /// <summary>
        /// Der Host für den DATEV DMS
        /// </summary>
        public string? Hostname { get; set; }

        /// <summary>
        /// Ein zweiter Host für DATEV DMS
        /// </summary>
        [Obsolete]
        public string Hostname2 { get; set; }

        /// <summary>
        /// Der entsprechende Port
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Der Benutzername für die Anmeldung am DATEV DMS
        /// </summary>
        public string? Username { get; set; }

        /// <summary>
        /// Das Passwort für die Anmeldung am DATEV DMS
        /// </summary>
        public string? Password { get; set; }
    }
}
