/*
 * Four values read from an Ixvaria DATEV QR code: client, DATEV EO number, destination and file
 * name.
 */
namespace Evdanor.Models.Common.Workflow;

public class IxvariaDatevQr
{
    public int Client { get; set; }
    public int DatevEoNr { get; set; }
    public string Destination { get; set; }
    public string FileName { get; set; }

    /// <summary>
    /// Numbers print unquoted, strings quoted.
    /// </summary>
    public override string ToString()
    {
        return
            $"IxvariaDatevQr - Client: {Client}, DatevEoNr: {DatevEoNr}, Destination: '{Destination}', FileName: '{FileName}'";
    }
}
