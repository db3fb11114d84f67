/*
 * Maps a folder tree in which the top node and every Subfolder hold an id, a name and their own
 * sub_folders list, nested as deep as the JSON goes. These are public fields, which
 * Newtonsoft.Json binds like properties; lists stay null when the key is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

public class ApiFoldersByYear
{
    [JsonProperty("id")]
    public string Id;

    [JsonProperty("name")]
    public string Name;

    [JsonProperty("sub_folders")]
    public List<Subfolder> Subfolders;
}

public class Subfolder
{
    [JsonProperty("id")]
    public string Id;

    [JsonProperty("name")]
    public string Name;

    [JsonProperty("sub_folders")]
    public List<Subfolder> Subfolders;
}
