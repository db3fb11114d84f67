/*
 * Defines three JSON shapes for accounting documents: a document together with its files, the
 * descriptive metadata of a document, and a single file entry. Each property maps to a snake_case
 * JSON key through JsonProperty, and nothing here validates or converts values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments
{
    internal class DatevApiDocumentResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("document_type")]
        public string DocumentType { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        /// <summary>
        /// Starts as an empty list, so a document whose JSON has no files key still yields an empty
        /// collection rather than null.
        /// </summary>
        [JsonProperty("files")]
        public List<DatevApiDocumentResponseFile> Files { get; set; } = new List<DatevApiDocumentResponseFile>();
    }

    internal class DatevApiDocumentMetaData
    {
        /// <summary>
        /// Gets or Sets DocumentType
        /// </summary>
        [JsonProperty("document_type")]
        public string DocumentType { get; set; }

        /// <summary>
        /// Gets or Sets Note
        /// </summary>
        [JsonProperty("note")]
        public string Note { get; set; }

        /// <summary>
        /// Gets or Sets Category
        /// </summary>
        [JsonProperty("category")]
        public string Category { get; set; }

        /// <summary>
        /// Gets or Sets Folder
        /// </summary>
        [JsonProperty("folder")]
        public string Folder { get; set; }

        /// <summary>
        /// Gets or Sets Register
        /// </summary>
        [JsonProperty("register")]
        public string Register { get; set; }

    }

    internal class DatevApiDocumentResponseFile
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("size")]
        public int Size { get; set; }

        /// <summary>
        /// Kept as the raw JSON string; no date parsing happens here.
        /// </summary>
        [JsonProperty("upload_date")]
        public string UploadDate { get; set; }

        [JsonProperty("media_type")]
        public string MediaType { get; set; }
    }
}
