/*
 * Contract for reading a JSON file and listing available model and service versions.
 */
using System.Diagnostics.CodeAnalysis;
using Evdanor.Models.Models.Ki;

namespace Evdanor.ApiClient.Interfaces;

public interface IEvdanorKiModelVersions
{
    bool ReadJsonFile();
    IEnumerable<ModelData> GetAvailableModelVersions(string? hardwareId = null);
    IEnumerable<OsirisDownloadFile> GetAvailableServiceVersions();
}
