/*
 * Describes one version number with a soft-delete flag and the collection of update details
 * attached to it.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Models.Api
{
    public class ApiVersion
    {
        public int VersionId { get; set; }

        public string? VersionNumber { get; set; }

        public bool IsDeleted { get; set; }

        public virtual ICollection<ApiVersionInfo>? Versioninfos { get; set; }
    }
}
