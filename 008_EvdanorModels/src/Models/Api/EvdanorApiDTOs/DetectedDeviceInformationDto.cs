/*
 * Plain string fields describing a detected device's OS, scanner, firmware and driver, plus free
 * text; all start null.
 */
namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class DetectedDeviceInformationDto
    {
        public string OsVersion { get; set; }

        public string ScannerName { get; set; }

        public string ScannerFirmwareVersion { get; set; }

        public string DriverVersion { get; set; }

        public string Information { get; set; }
    }
}
