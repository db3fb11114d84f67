/*
 * Cache subtype without members of its own; its second constructor sets UseCache and
 * MaxFileAgeInHours in one tuple assignment.
 */
using System;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Models
{
    [Serializable]
    public sealed class DatevMyTaxesCache : Cache
    {
        #region Constructors

        public DatevMyTaxesCache() { }
        public DatevMyTaxesCache(bool useCache, int maxFileAgeInHours) => (UseCache, MaxFileAgeInHours) = (useCache, maxFileAgeInHours);
        #endregion
    }
}
