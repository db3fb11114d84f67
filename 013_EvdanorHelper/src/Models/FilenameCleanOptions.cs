/*
 * Settings for cleaning a filename: a processing option, search-and-replace pairs, disallowed
 * names and length bounds.
 */
using System.Collections.Generic;
using Evdanor.Helper.Models.Enums;

namespace Evdanor.Helper.Models
{
    public class FilenameCleanOptions
    {
        public FilenameProcessOption ProcessOption { get; set; }
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them right away.
        /// </summary>
        public List<FilenameReplacement> Replacements { get; set; } = new List<FilenameReplacement>();
        public List<string> DisallowedFilenames { get; set; } = new List<string>();
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
    }
}
