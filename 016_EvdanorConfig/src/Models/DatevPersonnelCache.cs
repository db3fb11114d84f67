/*
 * Sealed Cache subtype that only adds constructors, one of which assigns both inherited options
 * together via a tuple.
 */
using System;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Models
{
    [Serializable]
    public sealed class DatevPersonnelCache : Cache
    {
        #region Constructors
        public DatevPersonnelCache() { }
        public DatevPersonnelCache(bool useCache, int maxFileAgeInHours) => (UseCache, MaxFileAgeInHours) = (useCache, maxFileAgeInHours);
        #endregion

    }
}
