/*
 * Memberless Cache subtype whose second constructor assigns both inherited options in one tuple
 * assignment.
 */
using System;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Models
{
    [Serializable]
    public sealed class BelegeboxCache : Cache
    {
        #region Constructors

        public BelegeboxCache() { }
        public BelegeboxCache(bool useCache, int maxFileAgeInHours) => (UseCache, MaxFileAgeInHours) = (useCache, maxFileAgeInHours);
        #endregion
    }
}
