/*
 * Describes a document as a list of pages with output filenames, a number, a single-page flag, and
 * the name and type of its register.
 */
using System.Collections.Generic;
using Evdanor.Models.Interfaces.Page;

namespace Evdanor.Models.Interfaces.Document
{
    public interface IDocument
    {
        #region Properties
        List<IPage> Pages { get; set; }

        /// <summary>
        /// Marked obsolete without a message, so any use compiles with a warning only.
        /// </summary>
        [System.Obsolete]
        string Filename { get; set; }

        List<string> Filenames { get; set; }
        
        int Number { get; set; }
        bool IsSinglePageDocument { get; set; }
        string RegisterName { get; set; }
        string RegisterType { get; set; }

        #endregion
    }
}
