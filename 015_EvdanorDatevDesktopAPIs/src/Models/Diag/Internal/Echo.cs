using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.Diag.Internal
{
    /// <summary>
    /// Answer of GET /datev/api/diagnostics/v1/echo.
    /// </summary>
    [DataContract]
    internal class Echo
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "echo_message", EmitDefaultValue = false)]
        public string EchoMessage { get; set; }
    }
}
