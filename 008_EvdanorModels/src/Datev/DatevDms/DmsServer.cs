/*
 * Connection data for one DATEV DMS server: id, protocol, host, port, credentials and the API
 * feature set. Unless a constructor overrides them, defaults apply: "https", port 58452 and all
 * features. Id stays 0 when a constructor does not set it.
 */
using Evdanor.Models.Enums.Datev.Dms;

namespace Evdanor.Models.Datev.DatevDms;

public class DmsServer
{
    public int Id { get; set; }
    public string Protocol { get; set; } = "https";
    public string Hostname { get; set; }
    public int Port { get; set; } = 58452;
    public string Username { get; set; }
    public string Password { get; set; }
    public DmsServerApiFeatures ApiFeatures { get; set; } = DmsServerApiFeatures.All;

    public DmsServer()
    { }
    
    /// <summary>
    /// Only Id is set; protocol, port and features keep their defaults, and host and credentials
    /// stay null.
    /// </summary>
    public DmsServer(int id)
    {
        Id = id;
    }

    public DmsServer(int id, string protocol, string hostname, int port, string username, string password, DmsServerApiFeatures dmsServerApiFeatures = DmsServerApiFeatures.All)
    {
        Id = id;
        Protocol = protocol;
        Hostname = hostname;
        Port = port;
        Username = username;
        Password = password;
        ApiFeatures = dmsServerApiFeatures;
    }
    
    /// <summary>
    /// Leaves Id at 0 and sets the features to All explicitly.
    /// </summary>
    public DmsServer(string protocol, string hostname, int port, string username, string password)
    {
        Protocol = protocol;
        Hostname = hostname;
        Port = port;
        Username = username;
        Password = password;
        ApiFeatures = DmsServerApiFeatures.All;
    }

    public override string ToString()
    {
        // The password is replaced by one asterisk per character, so "secret" prints as "******".
        // A null password prints nothing.
        return $"DmsServer - Id: '{Id}', '{Protocol}://{Hostname}:{Port}', Username: '{Username}', Password: '{new string('*', Password?.Length ?? 0)}'";
    }
}
