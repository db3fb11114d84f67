/*
 * Optional text fields describing a document: type, note, category, folder and register.
 */
namespace Evdanor.Datev.OnlineAPIs.Models.Public.Uo;

public class DocumentMetaData
{
    public string? DocumentType { get; set; }
    public string? Note { get; set; }
    public string? Category { get; set; }
    public string? Folder { get; set; }
    public string? Register { get; set; }
}
