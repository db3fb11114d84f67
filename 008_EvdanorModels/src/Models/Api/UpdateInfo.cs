/*
 * Carries a version with its update URL, checksum and release notes, held as public fields rather
 * than properties.
 */
using System;

namespace Evdanor.Models.Models.Api
{
    public class UpdateInfo
    {
        public Version Version;

        public string? UpdateUrl;

        public string? Checksum;

        public string? ReleaseNotes;
    }
}
