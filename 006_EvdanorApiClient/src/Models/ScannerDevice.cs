/*
 * Scanner page counter reading, with the page count held as a string.
 */
namespace Evdanor.ApiClient.Models;

public class ScannerDevice
{
    public int ScannerDeviceId { get; set; }
    public int DeviceId { get; set; }
    public string PageCounter { get; set; }
    public string ScannerSerial { get; set; }
    public DateTime Date { get; set; }
}
