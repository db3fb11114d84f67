using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// The user who last revised a v2.0 document: the same fields as the creation user.
    /// </summary>
    [DataContract]
    internal class AllOfDocumentRevisionUser : AllOfDocumentCreationUser
    {
    }
}
