/*
 * Captures an error body as an error code, a description, a link, a request id and a list of extra
 * messages. The constructor sets all five at once, and every argument is optional.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Error body the desktop API returns with 4xx/5xx answers.
    /// </summary>
    [DataContract]
    internal class Error
    {
        /// <summary>
        /// All parameters default to null, so new Error() gives an object whose members are all
        /// dropped on output. A serializer honoring the attributes writes it as an empty object.
        /// </summary>
        public Error(string error = default, string errorDescription = default, string errorUri = default, string requestId = default, List<AdditionalMessage> additionalMessages = default)
        {
            _Error = error;
            ErrorDescription = errorDescription;
            ErrorUri = errorUri;
            RequestId = requestId;
            AdditionalMessages = additionalMessages;
        }

        /// <summary>
        /// Named _Error because a C# member may not share its enclosing type's name, Error. The
        /// JSON key stays "error".
        /// </summary>
        [DataMember(Name = "error", EmitDefaultValue = false)]
        public string _Error { get; set; }

        [DataMember(Name = "error_description", EmitDefaultValue = false)]
        public string ErrorDescription { get; set; }

        [DataMember(Name = "error_uri", EmitDefaultValue = false)]
        public string ErrorUri { get; set; }

        [DataMember(Name = "request_id", EmitDefaultValue = false)]
        public string RequestId { get; set; }

        /// <summary>
        /// Null when the body has no "additional_messages" key.
        /// </summary>
        [DataMember(Name = "additional_messages", EmitDefaultValue = false)]
        public List<AdditionalMessage> AdditionalMessages { get; set; }
    }
}
