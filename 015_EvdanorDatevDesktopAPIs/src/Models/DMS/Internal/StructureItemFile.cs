/*
 * Carries the file part of a posted structure item: creation and last-change dates and the Base64
 * content.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// The file of a posted structure item, its content Base64 encoded.
    /// </summary>
    [DataContract]
    internal class StructureItemFile
    {
        /// <summary>
        /// All three arguments are optional. A file left without content keeps Content null, and
        /// "content" is dropped from the body.
        /// </summary>
        public StructureItemFile(DateTime? creationDate = default, DateTime? lastModificationDate = default, string content = default)
        {
            CreationDate = creationDate;
            LastModificationDate = lastModificationDate;
            Content = content;
        }

        [DataMember(Name = "creation_date", EmitDefaultValue = false)]
        public DateTime? CreationDate { get; set; }

        [DataMember(Name = "last_modification_date", EmitDefaultValue = false)]
        public DateTime? LastModificationDate { get; set; }

        /// <summary>
        /// Base64 text grows to about four characters per three bytes, so a 3,000-byte file becomes
        /// 4,000 characters.
        /// </summary>
        [DataMember(Name = "content", EmitDefaultValue = false)]
        public string Content { get; set; }
    }
}
