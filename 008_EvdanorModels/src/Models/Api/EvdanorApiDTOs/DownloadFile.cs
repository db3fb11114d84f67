/*
 * Download location with a checksum and an optional size. In ToString a null FileSize prints as
 * nothing, giving "FileSize: ".
 */
namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class DownloadFile
    {
        public string DownloadUrl { get; set; }

        public string Checksum { get; set; }

        public long? FileSize { get; set; }

        public override string ToString()
        {
            return $"DownloadFile - DownloadUrl: {DownloadUrl}, Checksum: {Checksum}, FileSize: {FileSize}";
        }
    }
}
