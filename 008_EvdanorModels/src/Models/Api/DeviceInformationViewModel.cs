/*
 * Collects a device's OS, scanner, firmware and driver versions plus extra information as free
 * strings. The class is marked obsolete in favour of DetectedDeviceInformationDto.
 */
using System;

namespace Evdanor.Models.Models.Api
{
    [Obsolete("use Evdanor.Models.Models.Api.EvdanorApiDTOs.DetectedDeviceInformationDto")]
    public class DeviceInformationViewModel
    {
        public string? OsVersion { get; set; }

        public string? ScannerName { get; set; }

        public string? ScannerFirmwareVersion { get; set; }

        public string? DriverVersion { get; set; }

        public string? Information { get; set; }
    }
}
