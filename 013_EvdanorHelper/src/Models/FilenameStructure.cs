/*
 * Wraps an ordered list of filename elements; the list starts null.
 */
using System.Collections.Generic;

namespace Evdanor.Helper.Models
{
    public class FilenameStructure
    {
        public List<FilenameElement> FilenameElement { get; set; }
    }
}
