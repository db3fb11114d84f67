/*
 * Describes the order a version 2.0 document is attached to: assessment and creation years, a
 * name, a number and an int id.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Order (Auftrag) of a v2.0 document.
    /// </summary>
    [DataContract]
    internal class Order
    {
        /// <summary>
        /// The two years are separate int? values, and either may be null on its own.
        /// </summary>
        [DataMember(Name = "assessment_year", EmitDefaultValue = false)]
        public int? AssessmentYear { get; set; }

        [DataMember(Name = "creation_year", EmitDefaultValue = false)]
        public int? CreationYear { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Number and Id are distinct keys, so an order carries both a number and an id.
        /// </summary>
        [DataMember(Name = "number", EmitDefaultValue = false)]
        public int? Number { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
