/*
 * Picks a table of contents (TOC) of register names for a structure type and matches free-text
 * register names against it. Settings come from a TOC file through ReadTocFile or from built-in
 * defaults through ResetToc, and one of the two must run before GetToc or GetHintText. GetToc also
 * sets the list of names used for matching and clears the match cache, so cached matches always
 * belong to the TOC loaded last. MatchRegisterName splits the input into words, scores every
 * loaded name by how many words it contains, and caches the best-scoring name.
 */
using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Components;

public class RegisterContentManager(ILogger logger) : IRegisterContentManager
{
    private readonly ILogger _log = logger ?? throw new Exception("ILogger not initialized!");
    /// <summary>
    /// Stays null until ReadTocFile succeeds or ResetToc runs, so GetToc and GetHintText throw a
    /// NullReferenceException if called before either.
    /// </summary>
    private IndexCreatorTextSettings _indexCreatorTextSettings;

    private readonly RegisterNameMatchCache _registerNameMatchCache = new();
    /// <summary>
    /// Distinct register names of the TOC picked by the latest GetToc call; MatchRegisterName
    /// searches only these, so it finds nothing before GetToc has run.
    /// </summary>
    private List<string> _loadedRegisterNames = [];

    /// <summary>
    /// A TOC configured for the type takes priority. Otherwise DatevUo gets the UO default, and
    /// DatevMyTaxes, Agenda and DatevPersonalAkte all get the default from CreateDefaultMt. Any
    /// other type returns an empty list and keeps the previous name list.
    /// </summary>
    public List<RegisterContent> GetToc(StructureType structureType)
    {
        var toc = _indexCreatorTextSettings.RegisterToc.FirstOrDefault(t => t.StructureType == structureType);
        // Cleared on every call, even when no TOC is found, so a match cached for one structure
        // type is not reused for another.
        _registerNameMatchCache.RegisterNameMatches.Clear();
        if (toc != null)
        {
            _loadedRegisterNames = toc.RegisterToc.Select(s => s.RegisterName).Distinct().ToList();
            return toc.RegisterToc;
        }

        if(structureType == StructureType.DatevUo)
        {
            toc = _indexCreatorTextSettings.CreateDefaultUo();
            _loadedRegisterNames = toc.RegisterToc.Select(s => s.RegisterName).Distinct().ToList();
            return toc.RegisterToc;
        }

        if(structureType == StructureType.DatevMyTaxes)
        {
            toc = _indexCreatorTextSettings.CreateDefaultMt();
            _loadedRegisterNames = toc.RegisterToc.Select(s => s.RegisterName).Distinct().ToList();
            return toc.RegisterToc;
        }

        if(structureType == StructureType.Agenda)
        {
            toc = _indexCreatorTextSettings.CreateDefaultMt();
            _loadedRegisterNames = toc.RegisterToc.Select(s => s.RegisterName).Distinct().ToList();
            return toc.RegisterToc;
        }

        if(structureType == StructureType.DatevPersonalAkte)
        {
            toc = _indexCreatorTextSettings.CreateDefaultMt();
            _loadedRegisterNames = toc.RegisterToc.Select(s => s.RegisterName).Distinct().ToList();
            return toc.RegisterToc;
        }

        return [];
    }

    public string GetHintText()
    {
        return _indexCreatorTextSettings.HintText;
    }

    public static bool CreateDefaultTocFile(ILogger _log, string file)
    {
        _log.Info($"CreateDefaultTocFile( file: '{file}' )");

        var config = new ConfigFile<IndexCreatorTextSettings>(_log, file);
        return CreateDefaultTocFile(_log, config);
    }

    /// <summary>
    /// Writes default settings, then reopens the file and inserts a comment block directly after
    /// its first line. Any exception is logged and turned into a false result, including an empty
    /// file, where lines[0] throws.
    /// </summary>
    public static bool CreateDefaultTocFile(ILogger _log, IConfigFile<IndexCreatorTextSettings> tocFile)
    {
        _log.Info($"CreateDefaultTocFile()");

        try
        {
            // The path is read before CreateConfigIfNotExists, so the later raw read and write use
            // the same file that Save wrote to.
            var configFile = tocFile.ConfigFileName;
            tocFile.CreateConfigIfNotExists();

            var settings = new IndexCreatorTextSettings();
            settings.CreateDefaultContents();
            tocFile.Save(settings);

            // Add Comment
            var lines = File.ReadAllLines(configFile).ToList();
            var newLines = new List<string> { lines[0] };
            lines.RemoveAt(0);
            newLines.Add("<!--");
            newLines.Add("   - bitte Beachten Sie:");
            newLines.Add("   - keine spitzen Klammern");
            newLines.Add("//-->");
            newLines.AddRange(lines);
            File.WriteAllLines(configFile, newLines);
            return true;
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return false;
        }
    }

    public bool ReadTocFile(string file)
    {
        _log.Info($"ReadTocFile( file: '{file}' )");

        var config = new ConfigFile<IndexCreatorTextSettings>(_log, file);
        return ReadTocFile(config);
    }

    /// <summary>
    /// If Load throws, the previous settings stay in place and the method returns false.
    /// </summary>
    public bool ReadTocFile(IConfigFile<IndexCreatorTextSettings> tocFile)
    {
        _log.Info($"ReadTocFile()");

        try
        {
            tocFile.Load();
            _indexCreatorTextSettings = tocFile.ConfigSettings;
            return true;
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return false;
        }
    }

    /// <summary>
    /// Replaces any loaded settings with the built-in defaults. The name list from the last GetToc
    /// is kept until GetToc runs again.
    /// </summary>
    public void ResetToc()
    {
        _indexCreatorTextSettings = new IndexCreatorTextSettings();
        _indexCreatorTextSettings.CreateDefaultContents();
    }

    /// <summary>
    /// Example: with "Buchungstexte Belegwesen mit Codierung", "mit" is skipped because it is too
    /// short. A name containing both "buchungstexte" and "belegwesen" scores 2 and beats a name
    /// containing only one of them, which scores 1.
    /// </summary>
    public bool MatchRegisterName(string registerSearchName, out string foundRegisterName)
    {
        _log.Info($"MatchRegister2( registerSearchName: '{registerSearchName}' )");

        var idxFound = false;
        foundRegisterName = "";

        // Search cached matches. If found, return cached registerName and save time.
        var foundRegister = SearchRegisterMatchCache(registerSearchName, out foundRegisterName);
        if (foundRegister)
        {
            return true;
        }

        // Remove 'space' at the beginning and in the end
        registerSearchName = registerSearchName.Trim();

        // All strings are cast from Uppercase to lowercase
        registerSearchName = registerSearchName.ToLower();

        // Replace '/' with ' '
        // Tage/Buchungstexte/Buchungsjournal1k -> Tage Buchungstexte Buchungsjournal1k
        registerSearchName = registerSearchName.Replace("/", " ");

        // Get each entry separated by ' '
        var inputRegisterList = registerSearchName.Split(' ');
        
        // Save matches in list
        var foundPossibleRegisters = new List<KeyValuePair<string, int>>();

        // For each inputRegisterList check if matching value is configured in RegisterToc
        // inputRegisterList -> (['Buchungstexte', 'Belegwesen', 'mit', 'Codierung'])
        foreach (var inputRegister in inputRegisterList)
        {
            // Words of up to three characters, such as "mit" or "und", are ignored.
            if(inputRegister.Length <= 3) continue;
            
            var registerString = inputRegister;
            registerString = ReplaceSpecialChars(registerString);

            var idxMatch = SearchForNameInRegisterList(registerString, out var possibleMatches);

            // If match found add to list
            if (idxMatch)
            {
                idxFound = true;
                foreach (var foundTocType in possibleMatches)
                {
                    if (!foundPossibleRegisters.Exists(m => m.Key == foundTocType))
                    {
                        foundPossibleRegisters.Add(new KeyValuePair<string, int>(foundTocType, 1));
                    }
                    else
                    {
                        // KeyValuePair is immutable, so the count is raised by replacing the pair.
                        // This moves it to the end of the list.
                        var outdated = foundPossibleRegisters.First(m => m.Key == foundTocType);
                        var newVal = outdated.Value + 1;
                        var updated = new KeyValuePair<string, int>(outdated.Key, newVal);
                        foundPossibleRegisters.Remove(outdated);
                        foundPossibleRegisters.Add(updated);
                    }
                }
            }
        }

        // Select String with most matches
        if (idxFound)
        {
            var highestCount = 0;
            foreach (var possibleReister in foundPossibleRegisters)
            {
                // Strict greater-than means that on a tie the pair found first in list order wins,
                // and that order depends on how often each pair was updated.
                if (possibleReister.Value > highestCount)
                {
                    highestCount = possibleReister.Value;
                    foundRegisterName = possibleReister.Key;
                }
            }
        }

        // Save match in cache for next search
        if (idxFound)
            SaveRegisterMatchCache(registerSearchName, foundRegisterName);

        return idxFound;
    }

    private bool SearchRegisterMatchCache(string registerSearchName, out string foundRegisterName)
    {
        foundRegisterName = string.Empty;

        // found registername in RegisterNameMatchCache
        var registerNameMatch = _registerNameMatchCache.RegisterNameMatches.FirstOrDefault(r => r.RegisterSearchName == registerSearchName);

        if (registerNameMatch is not null)
        {
            foundRegisterName = registerNameMatch.RegisterTocName;
            return true;
        }

        return false;
    }

    private void SaveRegisterMatchCache(string registerName, string registerTocName)
    {
        var registerNameMatch = new RegisterNameMatch
        {
            RegisterSearchName = registerName,
            RegisterTocName = registerTocName
        };
        _registerNameMatchCache.RegisterNameMatches.Add(registerNameMatch);
    }

    /// <summary>
    /// Search for registerName in configured registerNames
    /// </summary>
    /// <returns>true if one or more Index were found</returns>
    private bool SearchForNameInRegisterList(string searchedRegisterName, out List<string> possibleMatches)
    {
        bool foundIdx = false;
        possibleMatches = new List<string>();

        foreach (var registerName in _loadedRegisterNames)
        {
            if (registerName.ToLower().Contains(searchedRegisterName.ToLower()))
            {
                foundIdx = true;
                possibleMatches.Add(registerName);
            }
        }

        return foundIdx;
    }

    /// <summary>
    /// Because words have already been split on spaces and slashes, only hyphens, dots and
    /// ampersands are removed in practice. A word made only of these characters becomes empty, and
    /// an empty string is contained in every name.
    /// </summary>
    private string ReplaceSpecialChars(string input)
    {
        return input.Replace(" ", "")
            .Replace("/", "")
            .Replace("-", "")
            .Replace(".", "")
            .Replace("&", "");
    }
}

/// <summary>
/// Holds the search-name-to-TOC-name pairs that MatchRegisterName has already resolved. Lookups
/// scan the list in order, and GetToc clears it.
/// </summary>
public class RegisterNameMatchCache
{
    public List<RegisterNameMatch> RegisterNameMatches { get; set; }

    public RegisterNameMatchCache()
    {
        RegisterNameMatches = [];
    }
}

public class RegisterNameMatch
{
    public string RegisterSearchName { get; set; }

    public string RegisterTocName { get; set; }
}
