/*
 * Carries the update URL, release notes and checksum for a version, plus a soft-delete flag and a
 * back-reference to the owning ApiVersion.
 */
namespace Evdanor.Models.Models.Api
{
    public class ApiVersionInfo
    {
        public int VersioninfoId { get; set; }

        public string? UpdateUrl { get; set; }

        public string? ReleaseNotes { get; set; }

        public string? Checksum { get; set; }

        public bool IsDeleted { get; set; }

        public virtual ApiVersion? Version { get; set; }
    }
}
