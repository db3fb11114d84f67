/*
 * Abstract base for the cache options all subtypes share; the XmlInclude attributes let
 * XmlSerializer read and write a List<Cache> while keeping each concrete subtype.
 */
using Evdanor.Config.Interfaces;
using System;
using System.Xml.Serialization;

namespace Evdanor.Config.Models
{
    [XmlInclude(typeof(AgendaCache))]
    [XmlInclude(typeof(BelegeboxCache))]
    [XmlInclude(typeof(DatevCache))]
    [XmlInclude(typeof(DatevMyTaxesCache))]
    [XmlInclude(typeof(DatevDmsCache))]
    [XmlInclude(typeof(DatevPersonnelCache))]
    [XmlInclude(typeof(FolderCache))]
    [Serializable]
    public abstract class Cache : ICache
    {
        #region Properties
        public virtual bool UseCache { get; set; }
        public virtual int MaxFileAgeInHours { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Produces a one-line summary, e.g. Cache - UseCache: True, MaxFileAgeInHours: 24.
        /// </summary>
        public override string ToString()
        {
            return $"Cache - UseCache: {UseCache}, MaxFileAgeInHours: {MaxFileAgeInHours}";
        }
        #endregion
    }
}
