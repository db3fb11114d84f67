/*
 * Memberless Cache subtype; its options are set only through the inherited properties.
 */
using System;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Models
{
    [Serializable]
    public sealed class DatevCache : Cache
    {
        public DatevCache() { }
    }
}
