/*
 * Sealed Cache subtype adding no members; one constructor sets UseCache and MaxFileAgeInHours
 * together by tuple assignment.
 */
using System;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Models
{
    [Serializable]
    public sealed class AgendaCache : Cache
    {
        #region Constructors

        public AgendaCache() { }
        public AgendaCache(bool useCache, int maxFileAgeInHours) => (UseCache, MaxFileAgeInHours) = (useCache, maxFileAgeInHours);
        #endregion
    }
}
