/*
 * Exposes a document's type as one settable string.
 */
namespace Evdanor.Models.Interfaces.Document
{
    public interface IDocumentType
    {
        #region Properties
        string DocumentType { get; set; }
        #endregion
    }

}
