/*
 * Model types with EnumMember strings for serialization, each equal to its member name.
 */
using Evdanor.Models.Attributes;
using System.Runtime.Serialization;

namespace Evdanor.Models.Enums.Osiris
{
    public enum KiModelType
    {
        [EnumMember(Value = "None")]
        None = 0,

        [EnumMember(Value = "TextModel")]
        TextModel = 1,

        [EnumMember(Value = "ImageModel")]
        ImageModel = 2,

        /// <summary>
        /// IgnoreOnView tags only ImageTextModel among these members; its EnumMember value still
        /// applies.
        /// </summary>
        [EnumMember(Value = "ImageTextModel")]
        [IgnoreOnView]
        ImageTextModel = 3,

        [EnumMember(Value = "FusionModel")]
        FusionModel = 4,
        /// <summary>
        /// Document and Milestone5And6WithText continue at 5 and 6.
        /// </summary>
        [EnumMember(Value = "Document")] Document = 5,
        [EnumMember(Value = "Milestone5And6WithText")] Milestone5And6WithText = 6,
    }
}
