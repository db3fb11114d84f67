/*
 * Public counterpart of the internal MyTaxDocumentStatus, with the same three members and no JSON
 * attributes.
 */
namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response
{
    public enum MyTaxDocumentStatus
    {
        InProgress,


        Warning,


        Error
    }
}
