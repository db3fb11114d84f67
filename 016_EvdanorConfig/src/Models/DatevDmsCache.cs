/*
 * Sealed Cache subtype with no own members; the two-argument constructor fills both inherited
 * options at once.
 */
using System;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Models
{
    [Serializable]
    public sealed class DatevDmsCache : Cache
    {
        #region Constructors

        public DatevDmsCache() { }
        public DatevDmsCache(bool useCache, int maxFileAgeInHours) => (UseCache, MaxFileAgeInHours) = (useCache, maxFileAgeInHours);
        #endregion
    }
}
