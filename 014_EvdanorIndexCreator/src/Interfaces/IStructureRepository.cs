using Evdanor.IndexCreator.Models;

namespace Evdanor.IndexCreator.Interfaces;

/// <summary>
/// Provides methods for persisting and retrieving saved structure objects.
/// </summary>
public interface IStructureRepository
{
    /// <summary>
    /// Gets the file name of the structure cache file name for Datev Unternehmen Online.
    /// </summary>
    string DatevUoStructureCacheFile { get; }

    /// <summary>
    /// Gets the file name of the structure cache file name for Datev My Taxes.
    /// </summary>
    string DatevMyTaxesStructureCacheFile { get; }

    /// <summary>
    /// Gets the file name of the structure cache file name for Datev Dms.
    /// </summary>
    string DatevDmsStructureCacheFile { get; }

    /// <summary>
    /// Gets the file name of the structure cache file name for the agenda.
    /// </summary>
    string AgendaStructureCacheFile { get; }

    /// <summary>
    /// Gets the file name of the structure cache file name for Datev Personal Akte.
    /// </summary>
    string DatevPersonalAkteStructureCacheFile { get; }

    /// <summary>
    /// Loads and deserializes a saved structure from the specified file.
    /// </summary>
    /// <param name="file">The file.</param>
    /// <returns>The deserialized SavedStructure object.</returns>
    SavedStructure LoadFromFile(string file);

    /// <summary>
    /// Serializes the provided saved structure and saves it to the specified file.
    /// </summary>
    /// <param name="savedStructure">The Datev tree structure to save.</param>
    /// <param name="file">The file.</param>
    void SaveToFile(SavedStructure savedStructure, string file);
}
