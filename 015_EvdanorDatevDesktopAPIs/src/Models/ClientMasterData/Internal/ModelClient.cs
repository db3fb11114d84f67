/*
 * Data contract for one client record, mapping snake_case JSON names to properties. Every member
 * has EmitDefaultValue = false, so a DataContract-aware serializer leaves out members that hold
 * null. The dates and the number are nullable, so a field missing from the JSON reads as null
 * rather than zero or a default date.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.ClientMasterData.Internal
{
    /// <summary>
    /// One client of GET /datev/api/master-data/v1/clients.
    /// </summary>
    [DataContract]
    internal class ModelClient
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "client_since", EmitDefaultValue = false)]
        public DateTime? ClientSince { get; set; }

        [DataMember(Name = "client_to", EmitDefaultValue = false)]
        public DateTime? ClientTo { get; set; }

        [DataMember(Name = "differing_name", EmitDefaultValue = false)]
        public string DifferingName { get; set; }

        [DataMember(Name = "legal_person_id", EmitDefaultValue = false)]
        public string LegalPersonId { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "natural_person_id", EmitDefaultValue = false)]
        public string NaturalPersonId { get; set; }

        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }

        /// <summary>
        /// Number is a nullable long, so a client without a number stays null and is not mistaken
        /// for 0.
        /// </summary>
        [DataMember(Name = "number", EmitDefaultValue = false)]
        public long? Number { get; set; }

        [DataMember(Name = "status", EmitDefaultValue = false)]
        public string Status { get; set; }

        /// <summary>
        /// Status and Type are plain strings, not enums, so any value the service sends
        /// deserializes without error.
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        [DataMember(Name = "establishment_id", EmitDefaultValue = false)]
        public string EstablishmentId { get; set; }

        [DataMember(Name = "functional_area_id", EmitDefaultValue = false)]
        public string FunctionalAreaId { get; set; }
    }
}
