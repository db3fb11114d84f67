namespace Evdanor.RegisterCreator.Models.Settings;

/// <summary>
///     Represents the details of the DATEV Document Management System settings needed to upload the register.
/// </summary>
public class DatevDmsSettings
{
    /// <summary>
    ///     Gets or sets the username to be used for authentication.
    /// </summary>
    public string Username { get; set; } = string.Empty;

    /// <summary>
    ///     Gets or sets the password of the authentication.
    /// </summary>
    public string Password { get; set; } = string.Empty;

    /// <summary>
    ///     Gets or sets the protocol used for communication.
    /// </summary>
    public string Protocol { get; set; } = "https";

    /// <summary>
    ///     Gets or sets the hostname of the DMS server.
    /// </summary>
    public string Hostname { get; set; } = string.Empty;

    /// <summary>
    ///     Gets or sets the port number to be used for communication.
    /// </summary>
    public int Port { get; set; } = 58452;

    /// <summary>
    ///     Represents the details of the DATEV Document Management System settings needed to upload the register. (default
    ///     constructor).
    /// </summary>
    public DatevDmsSettings()
    {
    }

    /// <summary>
    ///     Represents the details of the DATEV Document Management System settings needed to upload the register.
    /// </summary>
    /// <param name="username">The username for the Datev Dms connection.</param>
    /// <param name="password">The password for the Datev Dms connection.</param>
    public DatevDmsSettings(string username, string password)
    {
        // Protocol, Hostname and Port keep their initializer defaults of https, empty and 58452 in
        // this overload.
        Username = username;
        Password = password;
    }

    /// <summary>
    ///     Represents the details of the DATEV Document Management System settings needed to upload the register.
    /// </summary>
    /// <param name="username">The username for the Datev Dms connection.</param>
    /// <param name="password">The password for the Datev Dms connection.</param>
    /// <param name="hostname">The host name for the Datev Dms connection.</param>
    public DatevDmsSettings(string username, string password, string hostname)
    {
        // Port keeps its default of 58452 and Protocol stays https here.
        Username = username;
        Password = password;
        Hostname = hostname;
    }

    /// <summary>
    ///     Represents the details of the DATEV Document Management System settings needed to upload the register.
    /// </summary>
    /// <param name="username">The username for the Datev Dms connection.</param>
    /// <param name="password">The password for the Datev Dms connection.</param>
    /// <param name="port">The port for the Datev Dms connection.</param>
    public DatevDmsSettings(string username, string password, int port)
    {
        // Hostname stays empty with this overload, so only the port is overridden.
        Username = username;
        Password = password;
        Port = port;
    }

    /// <summary>
    ///     Represents the details of the DATEV Document Management System settings needed to upload the register.
    /// </summary>
    /// <param name="username">The username for the Datev Dms connection.</param>
    /// <param name="password">The password for the Datev Dms connection.</param>
    /// <param name="hostname">The host name for the Datev Dms connection.</param>
    /// <param name="port">The port for the Datev Dms connection.</param>
    public DatevDmsSettings(string username, string password, string hostname, int port)
    {
        // Protocol stays at its https default; only the five-argument overload changes it.
        Username = username;
        Password = password;
        Hostname = hostname;
        Port = port;
    }

    /// <summary>
    ///     Represents the details of the DATEV Document Management System settings needed to upload the register.
    /// </summary>
    /// <param name="username">The username for the Datev Dms connection.</param>
    /// <param name="password">The password for the Datev Dms connection.</param>
    /// <param name="protocol">The protocol for the Datev Dms connection.</param>
    /// <param name="hostname">The host name for the Datev Dms connection.</param>
    /// <param name="port">The port for the Datev Dms connection.</param>
    public DatevDmsSettings(string username, string password, string protocol, string hostname, int port)
    {
        // Values are taken as given without validation, so an empty protocol or zero port is
        // stored unchanged.
        Username = username;
        Password = password;
        Protocol = protocol;
        Hostname = hostname;
        Port = port;
    }

    /// <summary>
    ///     Returns a string representation of the attributes and properties of the DatevDmsSettings.<br />
    ///     This is used throughout Register Creator (both during debugging and in production).
    /// </summary>
    /// <returns>A string representation of the attributes and properties of the DatevDmsSettings.</returns>
    public override string ToString()
    {
        // The password is shown only as asterisks of equal length, so the log reveals its length
        // but not its content; a null Password would make this throw.
        return
            $"DatevDmsSettings - Username: '{Username}', Password: '{new string('*', Password.Length)}', Protocol: '{Protocol}', Hostname: '{Hostname}', Port: {Port}";
    }
}
