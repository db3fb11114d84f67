/*
 * Names a document class by int id and name. It is nested under the "class" key of DocumentV200.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Document class ("class") of a v2.0 document.
    /// </summary>
    [DataContract]
    internal class ModelClass
    {
        /// <summary>
        /// Sets only Id, so a class referred to by number keeps Name null and "name" is omitted.
        /// </summary>
        public ModelClass(int? id = default)
        {
            Id = id;
        }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
