/*
 * Describes a register that holds a list of documents. Its name, description and location are
 * settable, while its type name, keyword and keyword aliases are read-only.
 */
using System;
using System.Collections.Generic;
using Evdanor.Models.Interfaces.Document;

namespace Evdanor.Models.Interfaces.Register
{
    public interface IRegister
    {

        #region Properties
        List<IDocument> Documents { get; set; }

        string Name { get; set; }
        string TypeName { get; }
        string Description { get; set; }

        string RegisterKeyword { get; }
        List<string> RegisterKeywordAliases { get; }
        Uri Location { get; set; }
        #endregion

        #region Public methods
        string GetNameNormalizedName();

        #endregion
    }
}
