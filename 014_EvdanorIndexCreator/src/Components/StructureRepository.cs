/*
 * Provides the paths of saved structure files, one XML file per source system, and reads and
 * writes them as SavedStructure through ConfigFile. The cache-file properties rebuild full paths
 * from the app's structure cache directory on every access. LoadFromFile and SaveToFile instead
 * combine the given name with the directory passed to the three-argument constructor.
 */
using System;
using System.IO;
using Evdanor.Config.Configuration;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models;
using Evdanor.Logging.Interfaces;

namespace Evdanor.IndexCreator.Components;

public class StructureRepository : IStructureRepository
{
    private readonly IApp _app;
    private readonly ILogger _log;
    public string DatevUoStructureCacheFile => Path.Combine(_app.GetStructureCacheDir(), DATEV_UO_STRUCTURE_FILENAME);
    public string DatevMyTaxesStructureCacheFile => Path.Combine(_app.GetStructureCacheDir(), DATEV_MYTAXES_STRUCTURE_FILENAME);
    public string DatevDmsStructureCacheFile => Path.Combine(_app.GetStructureCacheDir(), DATEV_DMS_STRUCTURE_FILENAME);
    public string AgendaStructureCacheFile => Path.Combine(_app.GetStructureCacheDir(), AGENDA_STRUCTURE_FILENAME);

    public string DatevPersonalAkteStructureCacheFile =>
        Path.Combine(_app.GetStructureCacheDir(), DATEV_PERSONALAKTE_STRUCTURE_FILENAME);

    /// <summary>
    /// Only the three-argument constructor sets this. With the two-argument constructor it keeps
    /// its initializer.
    /// </summary>
    private readonly string _structureCacheDir = "";

    private const string DATEV_UO_STRUCTURE_FILENAME = "DATEV.UO.xml";
    private const string DATEV_MYTAXES_STRUCTURE_FILENAME = "DATEV.MyTaxes.xml";
    private const string DATEV_DMS_STRUCTURE_FILENAME = "DATEV.DMS.xml";
    private const string AGENDA_STRUCTURE_FILENAME = "Agenda.xml";
    private const string DATEV_PERSONALAKTE_STRUCTURE_FILENAME = "DATEV.PERSONALAKTE.xml";

    public StructureRepository(IApp app, ILogger logger)
    {
        _app = app ?? throw new Exception("IApp not initialized!");
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    public StructureRepository(IApp app, ILogger logger, string structureCacheDir)
    {
        _app = app ?? throw new Exception("IApp not initialized!");
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _structureCacheDir = structureCacheDir;
    }

    public SavedStructure? LoadFromFile(string file)
    {
        _log.Info("LoadFromFile( file: '" + file + "' )");

        // Path.Combine returns file unchanged when it is already rooted, so passing one of the
        // full cache-file paths above ignores _structureCacheDir.
        file = Path.Combine(_structureCacheDir, file);

        var configFile = new ConfigFile<SavedStructure?>(_log, file);
        return configFile.Load();
    }

    public void SaveToFile(SavedStructure savedStructure, string file)
    {
        _log.Info("SaveToFile( file: '" + file + "' )");

        file = Path.Combine(_structureCacheDir, file);

        var configFile = new ConfigFile<SavedStructure?>(_log, file);
        configFile.Save(savedStructure);
    }
}
