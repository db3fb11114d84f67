namespace Evdanor.Datev.DesktopAPIs.Models
{
    /// <summary>
    /// Connection data of the DATEV desktop API (DATEVconnect): the requests build their base URL
    /// "{Protocol}://{Hostname}:{Port}" and their Basic authentication from it.
    /// UseResponseSimulator makes DatevDesktopApis answer from the response simulator instead of the host.
    /// The values are kept once for the process: every instance, also one made with the parameterless
    /// constructor (as each request class makes before it builds its client), reads the connection
    /// last set.
    /// </summary>
    public class DesktopApiSettings
    {
        private static string _protocol = "https";
        private static string _hostname;
        private static int _port;
        private static string _username;
        private static string _password;
        private static bool _useResponseSimulator;

        public DesktopApiSettings()
        {
        }

        public DesktopApiSettings(string hostname, int port, string username, string password)
        {
            Hostname = hostname;
            Port = port;
            Username = username;
            Password = password;
        }

        /// <summary>
        /// Defaults to "https" unless set.
        /// </summary>
        public string Protocol { get => _protocol; set => _protocol = value; }

        public string Hostname { get => _hostname; set => _hostname = value; }

        public int Port { get => _port; set => _port = value; }

        public string Username { get => _username; set => _username = value; }

        public string Password { get => _password; set => _password = value; }

        public bool UseResponseSimulator { get => _useResponseSimulator; set => _useResponseSimulator = value; }

        public override string ToString()
        {
            return $"DesktopApiSettings - Protocol: '{Protocol}', Hostname: '{Hostname}', Port: {Port}, Username: '{Username}', UseResponseSimulator: {UseResponseSimulator}";
        }
    }
}
