/*
 * Extends the transfer target with connection settings for a DATEV DMS server: two host names,
 * protocol, port, credentials, and the method used to select the target.
 */
using Evdanor.Models.Enums.Datev.Dms;

namespace Evdanor.Models.Common.Transfer;

public class DatevDmsSetting : TargetPath
{
    public string Hostname1 { get; set; }
    public string Hostname2 { get; set; }
    public string Protocol { get; set; }
    public int Port { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public DatevDmsTargetSelectionMethod TargetSelectionMethod { get; set; }
}
