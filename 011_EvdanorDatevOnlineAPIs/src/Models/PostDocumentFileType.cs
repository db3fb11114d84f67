/*
 * Describes one upload file type as an enum name, a list of extensions and an optional MIME type.
 * The single-extension constructor wraps the extension in a new list. The list constructor stores
 * the caller's own list, so later changes the caller makes to that list appear here.
 */
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Models.Enums;

namespace Evdanor.Datev.OnlineAPIs.Models;

/// <summary>
/// Supported File Type To be sent in Post Api
/// </summary>
public class PostDocumentFileType
{
    public PostDocumentFileTypeName PostDocumentFileTypeName { get; set; }
    public List<string> Extensions { get; set; }
    public string? MimeType { get; set; }

    public PostDocumentFileType()
    {
        Extensions = new List<string>();
    }
    
    public PostDocumentFileType(PostDocumentFileTypeName postDocumentFileTypeName, string extension, string mimeType)
    {
        PostDocumentFileTypeName = postDocumentFileTypeName;
        Extensions = new List<string> { extension };
        MimeType = mimeType;
    }
    
    /// <summary>
    /// No copy is made, and a null list is stored as null.
    /// </summary>
    public PostDocumentFileType(PostDocumentFileTypeName postDocumentFileTypeName, List<string> extensions, string mimeType)
    {
        PostDocumentFileTypeName = postDocumentFileTypeName;
        Extensions = extensions;
        MimeType = mimeType;
    }
}
