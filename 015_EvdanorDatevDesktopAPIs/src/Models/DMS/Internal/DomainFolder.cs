/*
 * Middle level of the v1 domain tree: one folder with an int id, a name and the registers under
 * it, each a Register with an int id and a name.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// One folder of a domain with its registers.
    /// </summary>
    [DataContract]
    internal class DomainFolder
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Register has an id-only constructor, so a register can also be referred to by number
        /// alone.
        /// </summary>
        [DataMember(Name = "registers", EmitDefaultValue = false)]
        public List<Register> Registers { get; set; }
    }
}
