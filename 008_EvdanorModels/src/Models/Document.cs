using System.Collections.Generic;
using Evdanor.Models.Interfaces.Document;
using Evdanor.Models.Interfaces.Page;

namespace Evdanor.Models.Models
{
    /// <summary>
    /// A scanned document: its pages, the output file names and the register it came from
    /// (010 DocumentGenerator builds one per single-page output).
    /// </summary>
    public class Document : IDocument
    {
        public List<IPage> Pages { get; set; } = new List<IPage>();
        [System.Obsolete]
        public string Filename { get; set; }
        public List<string> Filenames { get; set; } = new List<string>();
        public int Number { get; set; }
        public bool IsSinglePageDocument { get; set; }
        public string RegisterName { get; set; }
        public string RegisterType { get; set; }
    }
}
