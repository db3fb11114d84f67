using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;

/// <summary>
/// Answer of GET /clients/{id}/tax-years/{year}/folders: the folder of the tax year with its sub folders (categories and their sub categories).
/// </summary>
public class ApiMyTaxClientTaxYearFolder
{
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("sub_folders")]
    public List<ApiMyTaxClientTaxYearFolder> SubFolders { get; set; }
}
