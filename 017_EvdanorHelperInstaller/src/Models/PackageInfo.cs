using System;

namespace Evdanor.Helper.Installer.Models
{
    public class PackageInfo
    {
        public string  Name            { get; set; }
        public Version FileVersion     { get; set; }
        public Version Version         { get; set; }
        public string  Crc             { get; set; }
        public string  DownloadUrl     { get; set; }

        public PackageInfo()
        {
            Name         = string.Empty;
            FileVersion  = new Version("0.0.0.0");
            Version      = new Version("0.0.0.0");
            Crc          = string.Empty;
            DownloadUrl  = string.Empty;
        }

        public override string ToString()
        {
            // DownloadUrl is left out of this output.
            return $"PackageInfo - Name: '{Name}', FileVersion: '{FileVersion}', Version: '{Version}', Crc: '{Crc}'";
        }
    }
}
