/*
 * Models the JSON body that creates a document from files uploaded earlier, as a DataContract
 * class whose DataMember names fix the snake_case keys. The constructor fills seven members.
 * PropertyTemplate, Folder and Register stay unset until they are assigned through their setters.
 * EmitDefaultValue false leaves a member out of the output while it holds its default. ToString
 * turns the whole object into JSON with Newtonsoft.Json.
 */
using System.Runtime.Serialization;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200
{
    /// <summary>
    /// Body of POST /datev/api/dms/v2/documents: creates a document from files uploaded before.
    /// </summary>
    [DataContract]
    internal class DocumentCreateV200
    {
        public DocumentCreateV200(ModelClass _class = default, string correspondencePartnerGuid = default, string description = default, DocumentDomain domain = default, DocumentStateV200 state = default, User user = default, List<StructureItemV200> structureItems = default)
        {
            _Class = _class;
            CorrespondencePartnerGuid = correspondencePartnerGuid;
            Description = description;
            Domain = domain;
            State = state;
            User = user;
            StructureItems = structureItems;
        }

        /// <summary>
        /// class is a C# keyword, so the property is named _Class and the DataMember name maps it
        /// back to the JSON key "class".
        /// </summary>
        [DataMember(Name = "class", EmitDefaultValue = false)]
        public ModelClass _Class { get; set; }

        [DataMember(Name = "correspondence_partner_guid", EmitDefaultValue = false)]
        public string CorrespondencePartnerGuid { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "domain", EmitDefaultValue = false)]
        public DocumentDomain Domain { get; set; }

        [DataMember(Name = "state", EmitDefaultValue = false)]
        public DocumentStateV200 State { get; set; }

        [DataMember(Name = "user", EmitDefaultValue = false)]
        public User User { get; set; }

        [DataMember(Name = "structure_items", EmitDefaultValue = false)]
        public List<StructureItemV200> StructureItems { get; set; }

        [DataMember(Name = "property_template", EmitDefaultValue = false)]
        public DocumentPropertyTemplates PropertyTemplate { get; set; }

        [DataMember(Name = "folder", EmitDefaultValue = false)]
        public DocumentFolder Folder { get; set; }

        [DataMember(Name = "register", EmitDefaultValue = false)]
        public Register Register { get; set; }

        public override string ToString()
        {
            // Newtonsoft.Json honours the DataContract and DataMember attributes, so the string
            // uses the same snake_case keys as the request body.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }
}
