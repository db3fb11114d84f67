/*
 * Memberless Cache subtype; its options are set only through the inherited properties.
 */
using System;

namespace Evdanor.Config.Models
{
    [Serializable]
    public sealed class FolderCache : Cache
    {
        #region Constructors

        public FolderCache() { }
        #endregion

    }
}
