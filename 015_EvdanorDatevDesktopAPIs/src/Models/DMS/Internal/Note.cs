using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Note (Notiz) of a v2.0 document.
    /// </summary>
    [DataContract]
    internal class Note
    {
        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        [DataMember(Name = "popup", EmitDefaultValue = false)]
        public bool? Popup { get; set; }
    }
}
