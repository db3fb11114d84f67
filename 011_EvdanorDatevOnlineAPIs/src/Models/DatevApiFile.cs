/*
 * Maps one file entry of a document; size is a 32-bit int and the upload date stays an unparsed
 * string.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models;

internal class DatevApiFile
{
    [JsonProperty("id")] public string Id { get; set; }
    [JsonProperty("name")] public string Name { get; set; }
    [JsonProperty("size")] public int Size { get; set; }
    [JsonProperty("upload_date")] public string UploadDate { get; set; }
    [JsonProperty("media_type")] public string MediaType { get; set; }
}
