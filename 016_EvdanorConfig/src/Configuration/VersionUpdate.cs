/*
 * Migrates an XML configuration file forward through the ConfigVersion enum values that sit above
 * the version stored in the file, one step at a time and in ascending order. UpdateXml reads the
 * stored version text. It refuses files that are newer than the highest enum value or that map to
 * Unknown, then passes the ordered list of later versions to UpdateProcessAsync. For each version,
 * that loop copies the file to a backup, runs the version's changes, writes the version's
 * description back into the file and raises UpdateProcessProgress. The early steps edit the raw
 * XML through HandleElement. The later steps reload the shared static Configurator.Configuration,
 * change it and persist it with SaveConfig.
 */
using System.Xml;
using Evdanor.Config.Interfaces;
using Evdanor.Config.Models;
using Evdanor.Config.Models.Enums;
using Evdanor.Helper.Helpers;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models;
using Evdanor.Models.Common.Transfer;
using Evdanor.Models.Common.User;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.ImageProcessing;
using Evdanor.Models.Enums.Osiris;
using Evdanor.Models.Models.Ki;
using Evdanor.Models.Models.Workflow;
using System.Globalization;
using System.Security.Principal;
using Evdanor.Helper.Interfaces;
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Models.FileName;
using Evdanor.Models.Models.Settings.Evdanor;
using static Evdanor.Models.Models.Workflow.WorkflowTypes;
using BitDepth = Evdanor.Config.Models.BitDepth;


namespace Evdanor.Config.Configuration;

/// <summary>
/// Holds no migration state of its own besides the logger and two hooks set by the caller. All
/// configuration state lives in the static Configurator and in the XML file at
/// Configurator.XmlPath, so every instance of this class reads and writes the same file and the
/// same in-memory model.
/// </summary>
public class VersionUpdate : IVersionUpdate
{
    /// <summary>
    /// Receives progress, warning and failure messages. It is also passed to the helper objects
    /// that several steps create, such as PowerSettingsHelper, InstallationPathHelper and
    /// RegistryHelper.
    /// </summary>
    private readonly ILogger _log;

    /// <summary>
    /// Raised once before the first step with CurrentStep 0, and once after each finished step. The
    /// sender argument is the string "VersionUpdate", not this instance. MaxSteps is the number of
    /// versions to apply, so a subscriber sees 0 of N first and N of N last.
    /// </summary>
    public EventHandler<UpdateProcessEventArgs>? UpdateProcessProgress { get; set; }

    /// <summary>
    /// Optional asynchronous hook that only the V41600 step awaits. When it is null that step skips
    /// the call. An exception thrown by the hook is logged and does not stop the update.
    /// </summary>
    public Func<Task>? OnConfigUploadRequested { get; set; }

    public VersionUpdate(ILogger logger)
    {
        // A null logger is rejected at once, since every method here logs through _log without
        // checking it.
        _log = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Returns the result of UpdateProcessAsync, which is true once all steps have run. The two
    /// refusal cases below throw EvdanorConfigUnknownVersionException instead of returning false.
    /// Exceptions from any migration step are not caught here either, so they reach the caller and
    /// leave the file at the last version that was written.
    /// </summary>
    public async Task<bool> UpdateXml(string xmlConfigFile)
    {
        _log.Info("UpdateXml( " + "xmlConfigFile: " + xmlConfigFile + ")");

        // A missing file is first created through Configurator.LoadConfig. The reads that follow
        // assume this call leaves a readable file at xmlConfigFile, which means xmlConfigFile and
        // Configurator.XmlPath are expected to name the same file.
        if (!File.Exists(xmlConfigFile))
        {
            _log.Warn("config does not exist - creating ...");
            Configurator.LoadConfig(updatePaths: false);
        }

        // The stored text is turned into a ConfigVersion through CommonHelper by its description.
        // Text that maps to ConfigVersion.Unknown is caught by the check further down, after the
        // numeric comparison.
        var version = CommonHelper.GetValueFromDescription<ConfigVersion>(GetConfigVersion(xmlConfigFile));

        // The same text is read a second time as a raw string because Version.Parse needs the
        // dotted numeric form, not the enum value.
        var versionString = GetConfigVersion(xmlConfigFile);
        // The newest known version is the highest ConfigVersion value. It is rendered as its
        // description so it can be parsed and compared the same way as the stored text.
        var latestVersionString = CommonHelper.GetDescription(GetLatestVersion());

#pragma warning disable S6602
        // Version.Parse throws on text that is not two to four dot-separated non-negative numbers.
        // A malformed stored version therefore ends the call here with that exception, before
        // either refusal branch below.
        var version1 = Version.Parse(versionString);
#pragma warning restore S6602
        var version2 = Version.Parse(latestVersionString);

        // Version compares part by part as numbers, so 2.10 counts as newer than 2.9, although 2.9
        // sorts after it as text. A file that carries a higher version than this build knows is
        // not modified.
        if (version1 > version2)
        {
            _log.Warn("Newer version found - skipping VersionUpdate. current: '" + version1+ "', latest: '"+ version2 + "'");
            _log.Error("Newer version found - skipping VersionUpdate. current: '" + version1 + "', latest: '" + version2 + "'");
            _log.Fatal("Newer version found - skipping VersionUpdate. current: '" + version1 + "', latest: '" + version2 + "'");
            // The exception aborts the whole call. No backup has been taken yet and no step has
            // run, so the file is exactly as it was read.
            throw new EvdanorConfigUnknownVersionException($"unbekannte neuere Version gefunden: '{version1}' - VersionUpdate wird übersprungen");
        }

        // This check only runs when the stored text already parsed as a Version and was not newer
        // than the latest one. Text that is numerically valid but has no matching enum description
        // still ends up here and throws.
        if (version == ConfigVersion.Unknown)
        {
            _log.Warn("UNKNOWN ConfigVersion - skipping VersionUpdate");
            _log.Error("UNKNOWN ConfigVersion - skipping VersionUpdate");
            _log.Fatal("UNKNOWN ConfigVersion - skipping VersionUpdate");
            throw new EvdanorConfigUnknownVersionException($"unbekannte Version gefunden: '{version1}' - VersionUpdate wird übersprungen");
        }

        // Because version is a known value at this point, the list holds every enum value above
        // it, in ascending order. For a file already at the newest version the list is empty: the
        // loop below then only reports 0 of 0 and returns true.
        var versionsToGoThrough = GetVersionDifference(version);

        return await UpdateProcessAsync(xmlConfigFile, versionsToGoThrough);
    }

    /// <summary>
    /// Moves the current configuration aside under the name FAULTY- followed by a new GUID and
    /// .xml, in the same folder. It then calls Configurator.LoadConfig, the same call UpdateXml
    /// makes when no file exists. Any failure is logged and swallowed, so the update loop carries
    /// on with whatever file is present afterwards.
    /// </summary>
    private void HandleInvalidVersionNoError()
    {
        _log.Error("Invalid or unknown version number! A new configuration will be created...");
        try
        {
            // If XmlPath has no directory part, GetDirectoryName returns null and Path.Combine
            // throws ArgumentNullException. The catch below logs that exception like any other I/O
            // failure.
            File.Move(Configurator.XmlPath,
                Path.Combine(Path.GetDirectoryName(Configurator.XmlPath), "FAULTY-" + Guid.NewGuid() + ".xml"));
            // After a successful move the original path no longer exists. File.Delete does nothing
            // for a path that does not exist, so this line has an effect only if a file is present
            // at XmlPath again.
            File.Delete(Configurator.XmlPath);
            Configurator.LoadConfig(false);
            _log.Debug("New configuration was created successfully.");
        }
        catch (Exception e)
        {
            _log.Error("Configuration could not be written or deleted!");
            _log.Exception(e);
        }
    }

    /// <summary>
    /// Applies one raw XML edit to every element whose tag matches the node type, reading and
    /// rewriting the whole file at Configurator.XmlPath on each call. The key names the child
    /// element; the array holds one inner text per matched element, used in document order. With
    /// three Workflow elements, entry 0 goes to the first and entry 2 to the third. The array needs
    /// at least as many entries as there are matches, or the indexing throws
    /// IndexOutOfRangeException, even for Remove; extra entries are ignored. Because every call
    /// saves, successive calls see each other's edits.
    /// </summary>
    private static void HandleElement(ConfigNodeType type, KeyValuePair<string, string[]> elementNameAndInnerText,
        ModifyType modifyType)
    {
        var doc = new XmlDocument();
        var readXml = File.ReadAllText(Configurator.XmlPath);
        doc.LoadXml(readXml);

        var index = 0;
        var length = elementNameAndInnerText.Value.Length;

        // Setting maps to the plural tag "Settings", while the other types use their singular
        // names. The configuration file must therefore contain elements with exactly these tags
        // for a call to have any effect.
        var nodeName = type switch
        {
            ConfigNodeType.User => "User",
            ConfigNodeType.Workflow => "Workflow",
            ConfigNodeType.Setting => "Settings",
            ConfigNodeType.Other => "Configuration",
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, "Unkown ConfigNodeType"),
        };

        // GetElementsByTagName matches at any depth, so nested elements with the same tag are
        // edited as well, not only top-level ones. The list is live: adding a child whose name
        // equals the matched tag would make the list grow during the loop.
        var xmlNodes = doc.GetElementsByTagName(nodeName);

        foreach (XmlNode xmlNode in xmlNodes)
        {
            // A new element is built and filled for every match, even for Remove, where it is
            // never inserted. This is why the array also needs an entry per match when removing.
            var node = doc.CreateElement(elementNameAndInnerText.Key);
            node.InnerText = elementNameAndInnerText.Value[index];

            switch (modifyType)
            {
                case ModifyType.Add:
                    xmlNode.AppendChild(node);
                    break;
                case ModifyType.Remove:
                    // The XPath "./" plus the key finds only a direct child, looked up under the
                    // first matched element. When no such child exists, nothing is removed and the
                    // loop moves on.
                    XmlNode? workflowNode = xmlNodes.Item(0)?.SelectSingleNode("./" + elementNameAndInnerText.Key);
                    if (workflowNode != null)
                        xmlNode.RemoveChild(workflowNode);
                    break;
                case ModifyType.Replace:
                    // Replace only swaps a child that already exists. An element without one stays
                    // without it, unlike Add, which always appends.
                    XmlNode? oldWorkflowNode = xmlNodes.Item(0)?.SelectSingleNode("./" + elementNameAndInnerText.Key);
                    if (oldWorkflowNode != null)
                        xmlNode.ReplaceChild(node, oldWorkflowNode);
                    break;
                default:
                    // Add, Remove and Replace are the only accepted operations. Any other value
                    // throws before doc.Save, so the file stays unchanged.
                    throw new ArgumentOutOfRangeException(nameof(modifyType), modifyType, null);
            }

            index++;
        }

        // Saved even when nothing matched, so a call on a file without the tag still rewrites the
        // file with the same content.
        doc.Save(Configurator.XmlPath);
    }

    /// <summary>
    /// Takes the first child element named Id and converts that node's Value with Convert.ToInt32.
    /// The null-forgiving operator means a missing Id child surfaces as a NullReferenceException,
    /// not as a default value.
    /// </summary>
    private static int GetUserID(XmlElement element)
    {
        var node = element.SelectNodes("Id")?.Item(0);
        var id = Convert.ToInt32(node!.Value);
        return id;
    }

    /// <summary>
    /// Appends an OrderId element to every Users element of a freshly parsed copy of the
    /// configuration, taking the number from GetUserID for each new element.
    /// </summary>
    private static void AddAndSetUserOrderIDs()
    {
        var doc = new XmlDocument();
        var readXml = File.ReadAllText(Configurator.XmlPath);
        doc.LoadXml(readXml);

        var users = doc.GetElementsByTagName("Users");
        foreach (XmlNode userNode in users)
        {
            var orderIdNode = doc.CreateElement("OrderId");
            var id = GetUserID(orderIdNode);

            orderIdNode.InnerText = Convert.ToString(id);
            userNode.AppendChild(orderIdNode);
        }
    }

    /// <summary>
    /// Returns the inner text of the first ConfigVersion element, at any depth, whose text is not
    /// blank. Elements that hold only whitespace are skipped. With no usable element the result is
    /// string.Empty, which UpdateXml then passes on to Version.Parse.
    /// </summary>
    private static string GetConfigVersion(string xmlConfigFile)
    {
        var doc = new XmlDocument();
        var readXml = File.ReadAllText(xmlConfigFile);
        doc.LoadXml(readXml);

        var elementCollections = doc.GetElementsByTagName("ConfigVersion");
        foreach (XmlNode elementCollection in elementCollections)
            if (!string.IsNullOrWhiteSpace(elementCollection.InnerText))
                return elementCollection.InnerText;

        return string.Empty;
    }

    /// <summary>
    /// Writes the version into the first ConfigVersion element only, saves at once and returns
    /// true. It returns false without saving when the document has no such element. It parses
    /// Configurator.XmlPath but saves to xmlConfigFile, so both must name the same file for the
    /// next run's GetConfigVersion to see the new value.
    /// </summary>
    private static bool SaveConfigVersion(string xmlConfigFile, string version)
    {
        var doc = new XmlDocument();
        var readXml = File.ReadAllText(Configurator.XmlPath);
        doc.LoadXml(readXml);

        // The loop body returns on its first pass, which is how only the first matching element is
        // changed.
        foreach (XmlNode _ in doc.GetElementsByTagName("ConfigVersion"))
        {
            _.InnerText = version;
            doc.Save(xmlConfigFile);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the list of versions still to apply, in ascending order. Enum.GetValues returns the
    /// values sorted by number, and the index arithmetic treats each value as its own position in
    /// that list, so the enum values must run 0, 1, 2 and so on without gaps. Example: stored value
    /// 5 and highest value 9 give i from 6 to 9, so the list holds the four values at positions 6,
    /// 7, 8 and 9. For the highest value, i starts past the end and the list is empty.
    /// </summary>
    private static List<ConfigVersion> GetVersionDifference(ConfigVersion version)
    {
        var output = new List<ConfigVersion>();
        var list = Enum.GetValues(typeof(ConfigVersion)).Cast<ConfigVersion>().ToList();

        var latestVersion = list.Last();

        var versionIndex = Convert.ToInt32(version) + 1;
        var latestVersionIndex = Convert.ToInt32(latestVersion);

        for (var i = versionIndex; i <= latestVersionIndex; i++) output.Add(list[i]);

        return output;
    }

    /// <summary>
    /// True only for the highest ConfigVersion value, the same value GetLatestVersion returns.
    /// </summary>
    private static bool IsLatestVersion(ConfigVersion version)
    {
        var list = Enum.GetValues(typeof(ConfigVersion)).Cast<ConfigVersion>().ToList();
        var latestVersion = list.Last();
        return version == latestVersion;
    }

    /// <summary>
    /// Because Enum.GetValues sorts by numeric value, Last() yields the highest value, not
    /// necessarily the member declared last.
    /// </summary>
    private static ConfigVersion GetLatestVersion()
    {
        var list = Enum.GetValues(typeof(ConfigVersion)).Cast<ConfigVersion>().ToList();
        var latestVersion = list.Last();
        return latestVersion;
    }

    /// <summary>
    /// Applies the versions in the order given, which GetVersionDifference produces in ascending
    /// order. Each pass backs up the file, runs one case of the switch, and then stores that
    /// version in the file before reporting progress. If a step throws, the exception leaves the
    /// loop with the file still marked at the last completed version, so the next run starts again
    /// with the failed step. The method never returns false.
    /// </summary>
    private async Task<bool> UpdateProcessAsync(string xmlConfigFile, List<ConfigVersion> versionsToGoThrough)
    {
        _log.Info("UpdateProcess()");

        var currentUpdateProcessStep = 0;
        // The 0-of-N report lets a subscriber size its progress display before any work is done.
        var eventArgs = new UpdateProcessEventArgs { CurrentStep = currentUpdateProcessStep, MaxSteps = versionsToGoThrough.Count };
        UpdateProcessProgress?.Invoke("VersionUpdate", eventArgs);

        foreach (var vers in versionsToGoThrough)
        {
            _log.Debug($"updating to version: {vers}");

            // The backup name is the config file's name without extension, plus the text of the
            // value vers.Previous() returns, plus the original extension. Each step therefore gets
            // its own copy of the file as it was before that step.
            var configVersionBackupFileName =
                Path.GetFileNameWithoutExtension(Configurator.XmlPath) + vers.Previous() + Path.GetExtension(Configurator.XmlPath);

            // An existing backup with that name is kept, so rerunning a failed step does not
            // replace the copy taken on the first attempt. The existence check looks in the folder
            // of Configurator.XmlPath, while the copy goes to the folder of xmlConfigFile. A path
            // with no folder part throws InvalidOperationException and ends the update.
            if (!File.Exists(Path.Combine(Path.GetDirectoryName(Configurator.XmlPath) ?? throw new InvalidOperationException(), configVersionBackupFileName)))
                File.Copy(xmlConfigFile, Path.Combine(Path.GetDirectoryName(xmlConfigFile) ?? throw new InvalidOperationException(), configVersionBackupFileName));

            // Each case changes the configuration for one version. The early cases call
            // HandleElement, which edits the file directly. From V2014 on, most cases call
            // LoadConfig, change Configurator.Configuration and call SaveConfig. All switch
            // sections share one C# scope, so a variable declared in one case is visible in the
            // later cases.
            switch (vers)
            {
                //V1020
                case ConfigVersion.V2010:
                    // Adds UsePassiveMode true under every Settings element. The array has one
                    // entry, so this relies on the file holding a single Settings element; a
                    // second one would run past the array.
                    HandleElement(ConfigNodeType.Setting,
                        new KeyValuePair<string, string[]>("UsePassiveMode", ["true"]), ModifyType.Add);
                    break;

                //V1030
                case ConfigVersion.V2011:
                    // ActivationKey is added with empty text and FeatureId with 10, both under
                    // every Configuration element. Each HandleElement call saves on its own, so
                    // the two additions are written one after the other.
                    HandleElement(ConfigNodeType.Other,
                        new KeyValuePair<string, string[]>("ActivationKey", [string.Empty]), ModifyType.Add);
                    HandleElement(ConfigNodeType.Other, new KeyValuePair<string, string[]>("FeatureId", ["10"]),
                        ModifyType.Add);
                    break;

                //V1031
                case ConfigVersion.V2012:
                    // ExpirationDate is stored as a DateTime tick count, a long written as decimal
                    // digits, not as a formatted date string.
                    HandleElement(ConfigNodeType.Other,
                        new KeyValuePair<string, string[]>("ExpirationDate", [new DateTime(2099, 12, 31, 23, 59, 59).Ticks.ToString()]), ModifyType.Add);
                    break;

                //V1040
                case ConfigVersion.V2013:
                    // Adds EMailUsername with a preset account text under Settings. As with the
                    // other raw additions, an existing EMailUsername element is not checked for,
                    // so Add appends another one.
                    HandleElement(ConfigNodeType.Setting,
                        new KeyValuePair<string, string[]>("EMailUsername", ["domain\\benutzer"]), ModifyType.Add);
                    break;

                //V1050
                case ConfigVersion.V2014:
                    // LoadConfig comes first so that Configuration.Users reflects the file on
                    // disk. The count and order of the OrderId array come from it.
                    Configurator.LoadConfig(updatePaths: false);

                    // Entry i is the Id of user i, and HandleElement hands the entries to User
                    // elements in document order. This relies on the model listing users in the
                    // file's order. Example: users with Ids 4, 7 and 9 give OrderIds 4, 7 and 9 to
                    // the first, second and third User element.
                    var ids = new string[Configurator.Configuration.Users.Count];
                    for (var i = 0; i < Configurator.Configuration.Users.Count; i++) ids[i] = Configurator.Configuration.Users[i].Id.ToString();
                    HandleElement(ConfigNodeType.User, new KeyValuePair<string, string[]>("OrderId", ids), ModifyType.Add);
                    break;

                //V1051
                case ConfigVersion.V2015:
                    Configurator.LoadConfig(updatePaths: false);

                    // Every array in this step has one entry per workflow in the loaded model.
                    // Each workflow gets CropBorders Inactive, and the later arrays follow the
                    // same pattern.
                    var crops = new string[Configurator.Configuration.Workflows.Count];
                    for (var i = 0; i < Configurator.Configuration.Workflows.Count; i++) crops[i] = "Inactive";

                    HandleElement(ConfigNodeType.Workflow, new KeyValuePair<string, string[]>("CropBorders", crops), ModifyType.Add);

                    const double gammaValue = 1.0;
                    var gammas = new string[Configurator.Configuration.Workflows.Count];
                    // InvariantCulture keeps the number free of culture-specific separators; 1.0
                    // is written as "1".
                    for (var i = 0; i < Configurator.Configuration.Workflows.Count; i++) gammas[i] = gammaValue.ToString(CultureInfo.InvariantCulture);

                    HandleElement(ConfigNodeType.Workflow, new KeyValuePair<string, string[]>("Gamma", gammas), ModifyType.Add);
                    // Replace changes BlankPageConfidence to 99.5 only where a Settings element
                    // already has that child. Elsewhere the value stays absent.
                    HandleElement(ConfigNodeType.Setting,
                        new KeyValuePair<string, string[]>("BlankPageConfidence", ["99.5"]), ModifyType.Replace);

                    var contrast = new string[Configurator.Configuration.Workflows.Count];
                    for (var i = 0; i < Configurator.Configuration.Workflows.Count; i++) contrast[i] = "0";

                    // Contrast and Brightness both start at 0 for every workflow, one text entry
                    // per workflow as above.
                    HandleElement(ConfigNodeType.Workflow, new KeyValuePair<string, string[]>("Contrast", contrast), ModifyType.Add);

                    var brightnesses = new string[Configurator.Configuration.Workflows.Count];
                    for (var i = 0; i < Configurator.Configuration.Workflows.Count; i++) brightnesses[i] = "0";

                    HandleElement(ConfigNodeType.Workflow, new KeyValuePair<string, string[]>("Brightness", brightnesses), ModifyType.Add);

                    // OcrTimeout 5000 and EditMode false are appended as plain Settings children,
                    // each with its own read and save of the file.
                    HandleElement(ConfigNodeType.Setting, new KeyValuePair<string, string[]>("OcrTimeout", ["5000"]),
                        ModifyType.Add);
                    HandleElement(ConfigNodeType.Setting, new KeyValuePair<string, string[]>("EditMode", ["false"]),
                        ModifyType.Add);
                    break;

                //V1120
                case ConfigVersion.V2016:
                    Configurator.LoadConfig(updatePaths: false);

                    // TwainThreshold 127 per workflow, again sized from the workflow count of the
                    // model loaded just above.
                    var twainThresholds = new string[Configurator.Configuration.Workflows.Count];
                    for (var i = 0; i < Configurator.Configuration.Workflows.Count; i++) twainThresholds[i] = "127";

                    HandleElement(ConfigNodeType.Workflow, new KeyValuePair<string, string[]>("TwainThreshold", twainThresholds), ModifyType.Add);
                    break;

                //V1121
                case ConfigVersion.V2017:
                    // This step mixes both styles. It first appends LDAP elements straight to the
                    // file, then fills Configurator.Configuration from the model loaded here, and
                    // ends with SaveConfig.
                    Configurator.LoadConfig(updatePaths: false);

                    HandleElement(ConfigNodeType.Setting,
                        new KeyValuePair<string, string[]>("LdapDomain", ["evdanor.domain"]), ModifyType.Add);
                    HandleElement(ConfigNodeType.Setting,
                        new KeyValuePair<string, string[]>("LdapUsername", ["scanuser"]), ModifyType.Add);
                    // The stored default password is encrypted with Cryptor.EncryptMessage before
                    // it is written, so the file never holds that text in plain form.
                    HandleElement(ConfigNodeType.Setting,
                        new KeyValuePair<string, string[]>("LdapPassword",
                            [Cryptor.EncryptMessage("!LdapPassword?", "<encryption-key>")]), ModifyType.Add);
                    HandleElement(ConfigNodeType.Setting,
                        new KeyValuePair<string, string[]>("LdapGroupName", ["evdanor"]), ModifyType.Add);
                    HandleElement(ConfigNodeType.Setting,
                        new KeyValuePair<string, string[]>("LdapOrganizationalUnit", ["OU=Users,OU=Company"]),
                        ModifyType.Add);

                    // Each of the five transfer targets is built from the older flat settings
                    // fields, and all of them carry Id 0. They differ only by Type, which the user
                    // lookup below searches on.
                    var smb = new SmbSetting
                    {
                        Id = 0,
                        Type = TargetType.Smb,
                        Name = "Standard SMB",
                        Path = Configurator.Configuration.Settings.DmsSmbPath,
                        Username = Configurator.Configuration.Settings.SmbUsername,
                        Password = Configurator.Configuration.Settings.SmbPassword,
                        Domain = Configurator.Configuration.Settings.SmbDomain
                    };

                    // The FTP target carries the passive-mode flag that the V2010 step added to
                    // the file.
                    var ftp = new FtpSetting
                    {
                        Id = 0,
                        Type = TargetType.Ftp,
                        Name = "Standard FTP",
                        Path = Configurator.Configuration.Settings.DmsFtpPath,
                        Username = Configurator.Configuration.Settings.FtpUsername,
                        Password = Configurator.Configuration.Settings.FtpPassword,
                        UsePassiveMode = Configurator.Configuration.Settings.UsePassiveMode
                    };

                    var email = new EmailSetting
                    {
                        Id = 0,
                        Type = TargetType.Email,
                        Name = "Standard E-Mail",
                        Username = Configurator.Configuration.Settings.EMailUsername,
                        Password = Configurator.Configuration.Settings.EMailPassword,
                        Port = Configurator.Configuration.Settings.EmailPort,
                        Server = Configurator.Configuration.Settings.EMailServer,
                        AdressSender = Configurator.Configuration.Settings.EMailAdressSender
                    };

                    var folder = new FolderSetting
                    {
                        Id = 0,
                        Type = TargetType.Folder,
                        Name = "Standard Ordner",
                        Path = Configurator.Configuration.Settings.FolderPath
                    };

                    var uo = new UoSetting
                    {
                        Id = 0,
                        Type = TargetType.Uo,
                        Name = "Standard UO",
                        Path = Configurator.Configuration.Settings.UoPath
                    };

                    // Replaces any existing Paths list with exactly these five entries, one per
                    // target type.
                    Configurator.Configuration.Settings.Paths = [smb, ftp, email, folder, uo];

                    // Every user gets exactly one target path, which replaces any earlier list.
                    // FTP users point at the FTP target and their Ftp value; every other transfer
                    // mode points at the SMB target and the Smb value. First() cannot fail here
                    // because Paths was just set with one entry of each type.
                    foreach (var user in Configurator.Configuration.Users)
                        user.TargetPaths =
                        [
                            new UserPath
                            {
                                Id = 0,
                                Name = user.TransferMode == FileTransferMode.Ftp ? "FTP Home" : "SMB Home",
                                Path = user.TransferMode == FileTransferMode.Ftp ? user.Ftp : user.Smb,
                                TargetId = user.TransferMode == FileTransferMode.Ftp
                                    ? Configurator.Configuration.Settings.Paths.First(p => p.Type == TargetType.Ftp)
                                        .Id
                                    : Configurator.Configuration.Settings.Paths
                                        .First(p => p.Type == TargetType.Smb).Id,
                                TargetType = user.TransferMode == FileTransferMode.Ftp
                                    ? TargetOutputType.Ftp
                                    : TargetOutputType.Smb
                            }
                        ];

                    // OrderId copies WorkflowId. Convert.ToUInt32 throws OverflowException for a
                    // negative id, which ends the update at this step.
                    foreach (var workflow in Configurator.Configuration.Workflows)
                        workflow.OrderId = Convert.ToUInt32(workflow.WorkflowId);

                    // Settings that still hold the shipped sample texts are cleared to an empty
                    // string. Any other value is left unchanged. The same rule applies to each of
                    // the checks below.
                    if (Configurator.Configuration.Settings.OcrRegisterKeyWord == "KeyWord1;KeyWord2;KeyWord3") 
                        Configurator.Configuration.Settings.OcrRegisterKeyWord = string.Empty;

                    if (Configurator.Configuration.Settings.OcrSeparationKeyWord == "KeyWord1;KeyWord2;KeyWord3")
                        Configurator.Configuration.Settings.OcrSeparationKeyWord = string.Empty;

                    if (Configurator.Configuration.Settings.LdapDomain == "evdanor.domain") 
                        Configurator.Configuration.Settings.LdapDomain = string.Empty;

                    if (Configurator.Configuration.Settings.LdapGroupName == "evdanor")
                        Configurator.Configuration.Settings.LdapGroupName = string.Empty;

                    if (Configurator.Configuration.Settings.LdapOrganizationalUnit == "OU=Users,OU=Company")
                        Configurator.Configuration.Settings.LdapOrganizationalUnit = string.Empty;

                    // The password is compared in encrypted form, using Cryptor.EncryptPassword on
                    // the sample text, so a user-set password never matches unless it was left at
                    // the sample.
                    if (Configurator.Configuration.Settings.LdapPassword == Cryptor.EncryptPassword("!LdapPassword?")) 
                        Configurator.Configuration.Settings.LdapPassword = string.Empty;

                    if (Configurator.Configuration.Settings.LdapUsername == "scanuser")
                        Configurator.Configuration.Settings.LdapUsername = string.Empty;

                    if (Configurator.Configuration.Settings.Contractor == "example contractor")
                        Configurator.Configuration.Settings.Contractor = string.Empty;

                    // TiffCompressionType is written as the enum name of Lzw. BitDepth is written
                    // as the name of BitDepth4 from the config model's BitDepth, as chosen by the
                    // using alias at the top.
                    HandleElement(ConfigNodeType.Setting, new KeyValuePair<string, string[]>("TiffCompressionType", [Convert.ToString(TiffCompressionConfig.Lzw)]), ModifyType.Add);
                    HandleElement(ConfigNodeType.Setting, new KeyValuePair<string, string[]>("BitDepth", [BitDepth.BitDepth4.ToString()]), ModifyType.Add);

                    // Every workflow gets SearchablePdf Sandwich, one entry per workflow in the
                    // loaded model.
                    var pdfs = new string[Configurator.Configuration.Workflows.Count];
                    for (var i = 0; i < Configurator.Configuration.Workflows.Count; i++)
                        pdfs[i] = SearchablePdf.Sandwich.ToString();

                    HandleElement(ConfigNodeType.Workflow, new KeyValuePair<string, string[]>("SearchablePdf", pdfs),
                        ModifyType.Add);

                    // The model changes made in this step, such as Paths, user target paths,
                    // workflow order ids and cleared sample texts, reach the file only through
                    // this call.
                    Configurator.SaveConfig(Configurator.Configuration);

                    break;

                //V1130
                case ConfigVersion.V2019:
                    // Every existing workflow is switched to single-page UO output before the
                    // hidden workflows are added, which carry the same value themselves.
                    Configurator.LoadConfig(updatePaths: false);

                    foreach (var workflow in Configurator.Configuration.Workflows)
                        workflow.UoSinglePagesZip = UoSinglePagesZip.Single;

                    // Four hidden workflows are created, one each for the UO, DMS, e-mail and
                    // folder targets. They share every setting except name, target and output
                    // type: the UO one writes TIFF, the other three write PDF. All have WorkflowId
                    // 0, OrderId 0 and IsVisible false.
                    var uoWorkflow = new Evdanor.Models.Models.Workflow.Workflow
                    {
                        WorkflowName = "HIDDEN UO",
                        WorkflowId = 0,
                        Target = Target.Uo,
                        ColorDetection = ColorDetection.On,
                        ColorMode = ColorMode.GrayScale,
                        Deskewing = Deskewing.On,
                        EmptyPageRemover = EmptyPageRemover.On,
                        EmptyPageRemoverTwain = EmptyPageRemoverTwain.None,
                        FinishMode = FinishMode.DeleteCache,
                        Imprinter = Imprinter.Disabled,
                        NoiseRemover = NoiseRemover.On,
                        OutputType = OutputType.Tiff,
                        PageSeparation = PageSeparation.AlternativeFileSeparation,
                        PunchHoleCorrection = PunchHoleCorrection.Normal,
                        ScanResolution = ScanResolution.Dpi300,
                        TextAlignment = TextAlignment.Automatic,
                        IsVisible = false,
                        SpeedMode = SpeedMode.Normal,
                        TextEnhancement2 = TextEnhancement2.On,
                        UltraSonic = UltraSonic.WithDocumentLength,
                        AutoContinue = AutoContinue.Off,
                        BarcodeRecognition = BarcodeRecognition.Full,
                        FinancialStatement = FinancialStatement.Off,
                        CropBorders = CropBorders.Off,
                        UoSinglePagesZip = UoSinglePagesZip.Single,
                        Gamma = 1.0,
                        Contrast = 0,
                        Brightness = 0,
                        TwainThreshold = 127,
                        SearchablePdf = SearchablePdf.Off,
                        OrderId = 0
                    };

                    var dmsWorkflow = new Evdanor.Models.Models.Workflow.Workflow
                    {
                        WorkflowName = "HIDDEN DMS",
                        WorkflowId = 0,
                        Target = Target.Dms,
                        ColorDetection = ColorDetection.On,
                        ColorMode = ColorMode.GrayScale,
                        Deskewing = Deskewing.On,
                        EmptyPageRemover = EmptyPageRemover.On,
                        EmptyPageRemoverTwain = EmptyPageRemoverTwain.None,
                        FinishMode = FinishMode.DeleteCache,
                        Imprinter = Imprinter.Disabled,
                        NoiseRemover = NoiseRemover.On,
                        OutputType = OutputType.Pdf,
                        PageSeparation = PageSeparation.AlternativeFileSeparation,
                        PunchHoleCorrection = PunchHoleCorrection.Normal,
                        ScanResolution = ScanResolution.Dpi300,
                        TextAlignment = TextAlignment.Automatic,
                        IsVisible = false,
                        SpeedMode = SpeedMode.Normal,
                        TextEnhancement2 = TextEnhancement2.On,
                        UltraSonic = UltraSonic.WithDocumentLength,
                        AutoContinue = AutoContinue.Off,
                        BarcodeRecognition = BarcodeRecognition.Full,
                        FinancialStatement = FinancialStatement.Off,
                        CropBorders = CropBorders.Off,
                        UoSinglePagesZip = UoSinglePagesZip.Single,
                        Gamma = 1.0,
                        Contrast = 0,
                        Brightness = 0,
                        TwainThreshold = 127,
                        SearchablePdf = SearchablePdf.Off,
                        OrderId = 0
                    };

                    var mailWorkflow = new Evdanor.Models.Models.Workflow.Workflow
                    {
                        WorkflowName = "HIDDEN MAIL",
                        WorkflowId = 0,
                        Target = Target.Email,
                        ColorDetection = ColorDetection.On,
                        ColorMode = ColorMode.GrayScale,
                        Deskewing = Deskewing.On,
                        EmptyPageRemover = EmptyPageRemover.On,
                        EmptyPageRemoverTwain = EmptyPageRemoverTwain.None,
                        FinishMode = FinishMode.DeleteCache,
                        Imprinter = Imprinter.Disabled,
                        NoiseRemover = NoiseRemover.On,
                        OutputType = OutputType.Pdf,
                        PageSeparation = PageSeparation.AlternativeFileSeparation,
                        PunchHoleCorrection = PunchHoleCorrection.Normal,
                        ScanResolution = ScanResolution.Dpi300,
                        TextAlignment = TextAlignment.Automatic,
                        IsVisible = false,
                        SpeedMode = SpeedMode.Normal,
                        TextEnhancement2 = TextEnhancement2.On,
                        UltraSonic = UltraSonic.WithDocumentLength,
                        AutoContinue = AutoContinue.Off,
                        BarcodeRecognition = BarcodeRecognition.Full,
                        FinancialStatement = FinancialStatement.Off,
                        CropBorders = CropBorders.Off,
                        UoSinglePagesZip = UoSinglePagesZip.Single,
                        Gamma = 1.0,
                        Contrast = 0,
                        Brightness = 0,
                        TwainThreshold = 127,
                        SearchablePdf = SearchablePdf.Off,
                        OrderId = 0
                    };

                    var folderWorkflow = new Evdanor.Models.Models.Workflow.Workflow
                    {
                        WorkflowName = "HIDDEN FOLDER",
                        WorkflowId = 0,
                        Target = Target.Folder,
                        ColorDetection = ColorDetection.On,
                        ColorMode = ColorMode.GrayScale,
                        Deskewing = Deskewing.On,
                        EmptyPageRemover = EmptyPageRemover.On,
                        EmptyPageRemoverTwain = EmptyPageRemoverTwain.None,
                        FinishMode = FinishMode.DeleteCache,
                        Imprinter = Imprinter.Disabled,
                        NoiseRemover = NoiseRemover.On,
                        OutputType = OutputType.Pdf,
                        PageSeparation = PageSeparation.AlternativeFileSeparation,
                        PunchHoleCorrection = PunchHoleCorrection.Normal,
                        ScanResolution = ScanResolution.Dpi300,
                        TextAlignment = TextAlignment.Automatic,
                        IsVisible = false,
                        SpeedMode = SpeedMode.Normal,
                        TextEnhancement2 = TextEnhancement2.On,
                        UltraSonic = UltraSonic.WithDocumentLength,
                        AutoContinue = AutoContinue.Off,
                        BarcodeRecognition = BarcodeRecognition.Full,
                        FinancialStatement = FinancialStatement.Off,
                        CropBorders = CropBorders.Off,
                        UoSinglePagesZip = UoSinglePagesZip.Single,
                        Gamma = 1.0,
                        Contrast = 0,
                        Brightness = 0,
                        TwainThreshold = 127,
                        SearchablePdf = SearchablePdf.Off,
                        OrderId = 0
                    };

                    // The workflows are appended after the existing ones, so the positions of
                    // earlier workflows do not change.
                    Configurator.Configuration.Workflows.Add(uoWorkflow);
                    Configurator.Configuration.Workflows.Add(dmsWorkflow);
                    Configurator.Configuration.Workflows.Add(mailWorkflow);
                    Configurator.Configuration.Workflows.Add(folderWorkflow);

                    // PDF compression is set to Image for the whole configuration, overwriting any
                    // earlier choice.
                    Configurator.Configuration.Settings.PdfCompressionType = PdfCompressionConfig.Image;

                    // The new keywords are put in front of the existing text. An empty separation
                    // keyword value becomes "Trennseite;Eingegangen;", with a trailing separator.
                    Configurator.Configuration.Settings.OcrRegisterKeyWord =
                        "(Mandantennr;Büroklammern);" + Configurator.Configuration.Settings.OcrRegisterKeyWord;
                    Configurator.Configuration.Settings.OcrSeparationKeyWord =
                        "Trennseite;Eingegangen;" + Configurator.Configuration.Settings.OcrSeparationKeyWord;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V1140
                case ConfigVersion.V2020:
                    Configurator.LoadConfig(updatePaths: false);

                    // UserAutoLogoutTimer 30000 is appended to the file directly. PageSplit 50 is
                    // set on the model loaded before that edit and written by SaveConfig.
                    HandleElement(ConfigNodeType.Setting, new KeyValuePair<string, string[]>("UserAutoLogoutTimer", ["30000"]), ModifyType.Add);
                    Configurator.Configuration.Settings.PageSplit = 50;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2000
                case ConfigVersion.V2100:
                    // Like many cases below, this step only loads and saves. Whatever it changes
                    // comes from those two Configurator calls, and the file's version still
                    // advances afterwards.
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2001
                case ConfigVersion.V2101:
                    Configurator.LoadConfig(updatePaths: false);

                    // Only zero values are replaced, restoring 30000 and 50; any other value is
                    // kept.
                    if (Configurator.Configuration.Settings.UserAutoLogoutTimer == 0)
                        Configurator.Configuration.Settings.UserAutoLogoutTimer = 30000;

                    if (Configurator.Configuration.Settings.PageSplit == 0)
                        Configurator.Configuration.Settings.PageSplit = 50;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2002
                case ConfigVersion.V2102:
                    Configurator.LoadConfig(updatePaths: false);

                    // Values above 1000 are divided by 1000, so 30000 becomes 30. A value of 1000
                    // or less is left unchanged, so running this step a second time does not
                    // shrink an already small value.
                    if (Configurator.Configuration.Settings.UserAutoLogoutTimer > 1000)
                        Configurator.Configuration.Settings.UserAutoLogoutTimer = Configurator.Configuration.Settings.UserAutoLogoutTimer / 1000;

                    Configurator.SaveConfig(Configurator.Configuration);

                    break;

                //V2003
                case ConfigVersion.V2103:
                    Configurator.LoadConfig(updatePaths: false);

                    // The workflow named "Default UO HQ" gets A4 length and no background
                    // bleeding. Every other workflow gets Custom1, with bleeding on only when its
                    // ColorMode is BlackAndWhite.
                    foreach (var workflow in Configurator.Configuration.Workflows)
                        if (workflow.WorkflowName == "Default UO HQ")
                        {
                            workflow.DocumentLength = DocumentLength.A4;
                            workflow.BackgroundBleeding = BackgroundBleeding.Off;
                        }
                        else
                        {
                            // ursprünglich default
                            workflow.DocumentLength = DocumentLength.Custom1;
                            workflow.BackgroundBleeding = workflow.ColorMode == ColorMode.BlackAndWhite ? BackgroundBleeding.On : BackgroundBleeding.Off;
                        }

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2004
                case ConfigVersion.V2200:
                    Configurator.LoadConfig(updatePaths: false);

                    // The barcode list is replaced outright, so any earlier entries are dropped:
                    // Aztec is disabled; Code39, MicroQr and QrCode are enabled.
                    var barcodelist = new List<BarcodeItem>
                    {
                        new(BarcodeType.Aztec, false),
                        new(BarcodeType.Code39, true),
                        new(BarcodeType.MicroQr, true),
                        new(BarcodeType.QrCode, true)
                    };

                    Configurator.Configuration.Settings.BarcodeTypes = barcodelist;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2005
                case ConfigVersion.V2201:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2006
                case ConfigVersion.V2202:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2007
                case ConfigVersion.V2203:
                    Configurator.LoadConfig(updatePaths: false);

                    // Colour detection is switched on for every workflow, whatever it was before.
                    foreach (var workflow in Configurator.Configuration.Workflows)
                        workflow.ColorDetection = ColorDetection.On;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2008
                case ConfigVersion.V2204:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2009
                case ConfigVersion.V2205:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2014
                case ConfigVersion.V2210:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2015
                case ConfigVersion.V2211:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2016
                case ConfigVersion.V2212:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2017
                case ConfigVersion.V2220:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2019
                case ConfigVersion.V2221:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2020
                case ConfigVersion.V2222:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2022
                case ConfigVersion.V2223:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2023
                case ConfigVersion.V2224:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2030
                case ConfigVersion.V2225:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2031
                case ConfigVersion.V2226:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2032
                case ConfigVersion.V2227:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2033
                case ConfigVersion.V2230:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2034
                case ConfigVersion.V2231:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2035
                case ConfigVersion.V2232:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2036
                case ConfigVersion.V2233:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2040
                case ConfigVersion.V2234:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2041
                case ConfigVersion.V2235:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2042
                case ConfigVersion.V2240:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2043
                case ConfigVersion.V2241:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2050
                case ConfigVersion.V2250:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2051
                case ConfigVersion.V2251:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2052
                case ConfigVersion.V2252:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2053
                case ConfigVersion.V2253:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.Configuration.Settings.PageSplit = 9999;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2054
                case ConfigVersion.V2254:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2060
                case ConfigVersion.V2260:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2061
                case ConfigVersion.V2261:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2062
                case ConfigVersion.V2262:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2070
                case ConfigVersion.V2270:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2071
                case ConfigVersion.V2271:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2072
                case ConfigVersion.V2272:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2073
                case ConfigVersion.V2273:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2080
                case ConfigVersion.V2280:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2081
                case ConfigVersion.V2281:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2082
                case ConfigVersion.V2282:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2083
                case ConfigVersion.V2283:
                    Configurator.LoadConfig(updatePaths: false);

                    // A missing Scanner object is built from the older flat scanner fields. Its
                    // Counter is converted from ScannerCounter with Convert.ToInt32, and it starts
                    // with an empty ScannerFeature.
                    if (Configurator.Configuration.Scanner == null)
                        Configurator.Configuration.Scanner = new Scanner
                        {
                            Name = Configurator.Configuration.CurrentScannerName,
                            Counter = Convert.ToInt32(Configurator.Configuration.ScannerCounter),
                            Serial = Configurator.Configuration.ScannerSerial,
                            Features = new ScannerFeature()
                        };

                    if (!Configurator.Configuration.Settings.SleepModeEnabled)
                        Configurator.Configuration.Settings.SleepModeEnabled = false;

                    // The cache backup flag is set to true unconditionally; V3065 sets it again.
                    Configurator.Configuration.Settings.CreateCacheFilesBackup = true;

                    Configurator.SaveConfig(Configurator.Configuration);

                    break;

                //V2090
                case ConfigVersion.V2290:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2100
                case ConfigVersion.V2300:
                    Configurator.LoadConfig(updatePaths: false);

                    // Same fallback as in V2283. When that step already created the Scanner during
                    // this run, the check finds it and skips the block.
                    if (Configurator.Configuration.Scanner == null)
                        Configurator.Configuration.Scanner = new Scanner
                        {
                            Name = Configurator.Configuration.CurrentScannerName,
                            Counter = Convert.ToInt32(Configurator.Configuration.ScannerCounter),
                            Serial = Configurator.Configuration.ScannerSerial,
                            Features = new ScannerFeature()
                        };

                    // Every UO target gets a new DatevAuthMode, replacing any existing one. The
                    // cast requires each entry of type Uo to be a UoSetting; any other class would
                    // throw InvalidCastException and end the update.
                    foreach (var uO in Configurator.Configuration.Settings.Paths.Where(p => p.Type == TargetType.Uo))
                    {
                        ((UoSetting)uO).DatevAuthMode = new Evdanor.Models.Datev.DatevAuthMode();

                        var settings = Configurator.Configuration.Settings.Paths.FirstOrDefault(p => p.Type == TargetType.Uo && p.Id == uO.Id);
                    }

                    foreach (var workflow in Configurator.Configuration.Workflows)
                    {
                        // The filename pattern name follows DatevEntheften: SingelPages gives
                        // "Einzelseiten", any other value gives "Standard".
                        workflow.FilenamePatternName = workflow.DatevEntheften == DatevEntheften.SingelPages ? "Einzelseiten" : "Standard";
                    }

                    Configurator.SaveConfig(Configurator.Configuration);
                    break; 
                
                //V2101
                case ConfigVersion.V2301:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2102
                case ConfigVersion.V2302:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2103
                case ConfigVersion.V2303:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2110
                case ConfigVersion.V2304:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2111
                case ConfigVersion.V2305:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2112
                case ConfigVersion.V2306:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2113
                case ConfigVersion.V2307:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2114
                case ConfigVersion.V2308:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2115
                case ConfigVersion.V2309:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2120
                case ConfigVersion.V23010:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V2121
                case ConfigVersion.V23011:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3000
                case ConfigVersion.V3000:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3001
                case ConfigVersion.V3010:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3002
                case ConfigVersion.V3011:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3010
                case ConfigVersion.V3012:
                    Configurator.LoadConfig(updatePaths: false);

                    foreach (var workflow in Configurator.Configuration.Workflows)
                        if (workflow.ColorDetection == ColorDetection.On)
                            workflow.ColorDetection = ColorDetection.On;

                    // TIFF compression Zip is switched to Lzw; any other compression is kept.
                    // V3040 repeats the same check.
                    if (Configurator.Configuration.Settings.DocumentSettings.TiffCompressionType == TiffCompressionConfig.Zip) 
                        Configurator.Configuration.Settings.DocumentSettings.TiffCompressionType = TiffCompressionConfig.Lzw;
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3011
                case ConfigVersion.V3013:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3020
                case ConfigVersion.V3014: // Hotfix 3014
                    _log.Info("VersionUpdate V3014");
                    Configurator.LoadConfig(updatePaths: false);

                    // Both barcode lookups use FirstOrDefault, so a type missing from the list is
                    // skipped, not added. Aztec ends up enabled and MicroQr disabled when present.
                    var zbar0 = Configurator.Configuration.Settings.BarcodeTypes.FirstOrDefault(b => b.CodeType == BarcodeType.Aztec);
                    if (zbar0 != null)
                    {
                        zbar0.IsEnabled = true;
                        _log.Debug("enabled barcode 'aztec'");
                    }
                        

                    var zbar2 = Configurator.Configuration.Settings.BarcodeTypes.FirstOrDefault(b => b.CodeType == BarcodeType.MicroQr);
                    if (zbar2 != null)
                    {
                        zbar2.IsEnabled = false;
                        _log.Debug("disabled barcode 'microQr'");
                    }

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3021
                case ConfigVersion.V3020:
                    _log.Info("VersionUpdate V3020");
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3022
                case ConfigVersion.V3021: 
                    _log.Info("VersionUpdate V3021");
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V30221
                case ConfigVersion.V3022:
                    _log.Info("VersionUpdate V3022");
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3030
                case ConfigVersion.V3030:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3031
                case ConfigVersion.V3031:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    // Runs after SaveConfig. If it throws, the file's version stays at the
                    // previous step, and the whole step, including the save, runs again on the
                    // next update.
                    VersionUpdateHelper.DisableNetSetManUpdateCheck(_log);
                    break;

                //V3032
                case ConfigVersion.V3032:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3040
                case ConfigVersion.V3040:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);

                    // The Zip-to-Lzw switch is conditional. Both PDF compression settings below
                    // are set unconditionally, overwriting earlier choices.
                    if (Configurator.Configuration.Settings.DocumentSettings.TiffCompressionType == TiffCompressionConfig.Zip) 
                        Configurator.Configuration.Settings.DocumentSettings.TiffCompressionType = TiffCompressionConfig.Lzw;

                    Configurator.Configuration.Settings.DocumentSettings.PdfAdvancedImageCompressionType = PdfAdvancedImageCompression.Off;
                    Configurator.Configuration.Settings.DocumentSettings.PdfOptionalCompressionType = PdfOptionalCompression.JbigImageAndMmrOtherPages;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3050
                case ConfigVersion.V3050:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3051
                case ConfigVersion.V3051:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3052
                case ConfigVersion.V3052:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3053
                case ConfigVersion.V3053:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3060
                case ConfigVersion.V3060:
                // V3060, V3061 and V3062 share one body. Each of them still gets its own backup,
                // version write and progress report.
                case ConfigVersion.V3061:
                case ConfigVersion.V3062:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3063
                case ConfigVersion.V3063:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3064
                case ConfigVersion.V3064:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3065
                case ConfigVersion.V3065:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    // The cache backup flag is forced on again, regardless of the value an earlier
                    // step or a user left.
                    Configurator.Configuration.Settings.CreateCacheFilesBackup = true;
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3070
                case ConfigVersion.V3070:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3071
                case ConfigVersion.V3071:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3072
                case ConfigVersion.V3072:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3080
                case ConfigVersion.V3080:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3081
                case ConfigVersion.V3081:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    // VersionUpdateHelper receives the loaded model before SaveConfig, so any
                    // change it makes to that model is written by the save that follows. V3100
                    // calls it again.
                    VersionUpdateHelper.UpdatesForMyTaxes(_log, Configurator.Configuration);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3082
                case ConfigVersion.V3082:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3083
                case ConfigVersion.V3083:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3084
                case ConfigVersion.V3084:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);

                    // Upload is switched on only where collection is already on; this step never
                    // switches it off.
                    if (Configurator.Configuration.Settings.KiSettings.EnableTrainDataCollection) 
                        Configurator.Configuration.Settings.KiSettings.EnableTrainDataUpload = true;

                    VersionUpdateHelper.UpdateWorkflowsForKiTrainDataCollection(_log, Configurator.Configuration);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3085
                case ConfigVersion.V3085:
                    _log.Info($"VersionUpdate {vers}");
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.Configuration.Settings.UpdateSettings.DisplayNewsDialog = true;
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3100
                case ConfigVersion.V3100:
                    Configurator.LoadConfig(updatePaths: false);

                    // Repeats the work of V3081 and V3084 and sets the news dialog flag again.
                    // When a run passes all three versions, the helpers are called once per step
                    // that contains them.
                    Configurator.Configuration.Settings.UpdateSettings.DisplayNewsDialog = true;

                    VersionUpdateHelper.UpdatesForMyTaxes(_log, Configurator.Configuration);

                    if (Configurator.Configuration.Settings.KiSettings.EnableTrainDataCollection)
                        Configurator.Configuration.Settings.KiSettings.EnableTrainDataUpload = true;

                    VersionUpdateHelper.UpdateWorkflowsForKiTrainDataCollection(_log, Configurator.Configuration);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3101
                case ConfigVersion.V3101:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3110
                case ConfigVersion.V3110:
                    Configurator.LoadConfig(updatePaths: false);

                    // The RegistryHelper is created here and handed to VersionUpdateHelper
                    // together with the logger. The step saves the configuration afterwards,
                    // whether or not the helper changed anything in it.
                    var registryHelper = new RegistryHelper(_log);
                    VersionUpdateHelper.DisableDatevCertificateSelectionInBrowser(_log, registryHelper);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3120
                case ConfigVersion.V3120:
                    Configurator.LoadConfig(updatePaths: false);

                    // The NTP default is applied by VersionUpdateHelper to the loaded model before
                    // it is saved.
                    VersionUpdateHelper.SetDefaultNtpServer(_log, Configurator.Configuration);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3121
                case ConfigVersion.V3121:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3122
                case ConfigVersion.V3122:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3123
                case ConfigVersion.V3123:
                    Configurator.LoadConfig(updatePaths: false);

                    // Workflow ids are handed to VersionUpdateHelper.FixWorkflowIds with the
                    // loaded model; SaveConfig then writes whatever state that call leaves.
                    VersionUpdateHelper.FixWorkflowIds(_log, Configurator.Configuration);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3124
                case ConfigVersion.V3124:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3125
                case ConfigVersion.V3125:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3130
                case ConfigVersion.V3130:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3131
                case ConfigVersion.V3131:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3132
                case ConfigVersion.V3132:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3133
                case ConfigVersion.V3133:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3140
                case ConfigVersion.V3140:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3200
                case ConfigVersion.V3200:
                    Configurator.LoadConfig(updatePaths: false);

                    // The KiCsv pattern is added only when no pattern with that name exists, so
                    // running V3200 and V3210 in one pass adds it once.
                    var kiCsvPattern = Configurator.Configuration.Settings.FilenamePatterns.FirstOrDefault(f => f.Name == "KiCsv");
                    if (kiCsvPattern == null)
                    {
                        Configurator.Configuration.Settings.FilenamePatterns.Add(new FilenamePattern
                        {
                            Name = "KiCsv", Pattern = FilenameGenerator.CustomStructureKiFileName, PatternType = PatternType.PatternCustom
                        });
                    }
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3210
                case ConfigVersion.V3210:
                    Configurator.LoadConfig(updatePaths: false);

                    // kiCsvPattern is the variable declared in the V3200 case. Because switch
                    // sections share one scope, removing that case would break this one.
                    kiCsvPattern = Configurator.Configuration.Settings.FilenamePatterns.FirstOrDefault(f => f.Name == "KiCsv");
                    if (kiCsvPattern == null)
                    {
                        Configurator.Configuration.Settings.FilenamePatterns.Add(new FilenamePattern
                        {
                            Name = "KiCsv",
                            Pattern = FilenameGenerator.CustomStructureKiFileName,
                            PatternType = PatternType.PatternCustom
                        });
                    }
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3220
                case ConfigVersion.V3220:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                     break;

                //V3230
                case ConfigVersion.V3230:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3300
                case ConfigVersion.V3300:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3301
                case ConfigVersion.V3301:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3302
                case ConfigVersion.V3302:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3303
                case ConfigVersion.V3303:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3304
                case ConfigVersion.V3304:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3400
                case ConfigVersion.V3400:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3401
                case ConfigVersion.V3401:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3402
                case ConfigVersion.V3402:
                    Configurator.LoadConfig(updatePaths: false);

                    // The KI component versions are set to fixed starting values only when at
                    // least one workflow uses Ki page separation. Otherwise they are left
                    // untouched.
                    if (Configurator.Configuration.Workflows.Count(w => w.PageSeparation == PageSeparation.Ki) > 0)
                    {
                        Configurator.Configuration.Settings.KiSettings.OsirisVersion = "1.0.0.0";
                        Configurator.Configuration.Settings.KiSettings.PredictServiceVersion = "1.0.0";
                        Configurator.Configuration.Settings.KiSettings.FastTextVersion = "1.0.0";
                        Configurator.Configuration.Settings.KiSettings.EnvVersion = "1.0.0";
                        Configurator.Configuration.Settings.KiSettings.VcRedistVersion = "1.0.0";
                    }

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V3403
                case ConfigVersion.V3403:
                    Configurator.LoadConfig(updatePaths: false);

                    // Missing version objects are filled in from the outside in, so the ImageModel
                    // and TextModel checks never meet a null ModelVersions. Missing models start
                    // at version 0.0.0.0.
                    if (Configurator.Configuration.Settings.KiSettings.ModelVersions == null)
                    {
                        Configurator.Configuration.Settings.KiSettings.ModelVersions = new KiModelVersions();
                    }

                    if (Configurator.Configuration.Settings.KiSettings.ModelVersions.ImageModel == null)
                    {
                        Configurator.Configuration.Settings.KiSettings.ModelVersions.ImageModel = new ModelData("0.0.0.0", ModelType.Image);
                    }

                    if (Configurator.Configuration.Settings.KiSettings.ModelVersions.TextModel == null)
                    {
                        Configurator.Configuration.Settings.KiSettings.ModelVersions.TextModel = new ModelData("0.0.0.0", ModelType.Text);
                    }

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4000
                case ConfigVersion.V4000:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.Configuration.Settings.UpdateSettings.DisplayNewsDialog = true;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4010
                case ConfigVersion.V4010:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4011
                case ConfigVersion.V4011:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4012
                case ConfigVersion.V4012:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4013
                case ConfigVersion.V4013:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4014
                case ConfigVersion.V4014:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4015
                case ConfigVersion.V4015:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4016
                case ConfigVersion.V4016:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4017
                case ConfigVersion.V4017:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4018
                case ConfigVersion.V4018:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4019
                case ConfigVersion.V4019:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4020
                case ConfigVersion.V4020:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4021
                case ConfigVersion.V4021:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4022
                case ConfigVersion.V4022:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4023
                case ConfigVersion.V4023:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4030
                case ConfigVersion.V4030:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4031
                case ConfigVersion.V4031:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4040
                case ConfigVersion.V4040:
                    Configurator.LoadConfig(updatePaths: false);

                    // ModelVersions is dereferenced without a check. A configuration that passed
                    // the V3403 step has it set; a null value here would throw
                    // NullReferenceException and stop the update at this version.
                    Configurator.Configuration.Settings.KiSettings.ModelVersions.IgnoreBlankPages = true;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4041
                case ConfigVersion.V4041:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4042
                case ConfigVersion.V4042:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4043
                case ConfigVersion.V4043:
                    Configurator.LoadConfig(updatePaths: false);

                    // Logging is set to all categories at verbose level, overwriting any earlier
                    // choice.
                    Configurator.Configuration.Settings.LogSettings.LogCategory = LogCategory.LogAll;
                    Configurator.Configuration.Settings.LogSettings.VerbosityLevel = VerbosityLevel.Verbose;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4044
                case ConfigVersion.V4044:
                    Configurator.LoadConfig(updatePaths: false);

                    // The OcrTimeout under KiSettings becomes 0. AgbVersion becomes "1.0" and
                    // LastAcceptedAgbVersion becomes "0.1"; Version.ToString keeps only the parts
                    // it was given, so these exact texts are stored.
                    Configurator.Configuration.Settings.KiSettings.OcrSettings.OcrTimeout = 0;

                    Configurator.Configuration.Settings.UpdateSettings.AgbVersion = new Version("1.0").ToString();
                    Configurator.Configuration.Settings.UpdateSettings.LastAcceptedAgbVersion = new Version("0.1").ToString();

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4045
                case ConfigVersion.V4045:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.Configuration.Settings.KiSettings.KiUpdateSettings.AutoUpdateOsirisVersions = true;
                    Configurator.Configuration.Settings.KiSettings.KiUpdateSettings.AutoUpdateOsirisSettings = true;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4046
                case ConfigVersion.V4046:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4047
                case ConfigVersion.V4047:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4048
                case ConfigVersion.V4048:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4049
                case ConfigVersion.V4049:
                    Configurator.LoadConfig(updatePaths: false);

                    // The two window titles are appended without a check for existing entries.
                    Configurator.Configuration.Settings.WindowInForegroundSetting.ForegroundWindowNames.Add("Scanner-Fehler");
                    Configurator.Configuration.Settings.WindowInForegroundSetting.ForegroundWindowNames.Add("PIN eingeben");

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4050
                case ConfigVersion.V4050:
                    Configurator.LoadConfig(updatePaths: false);

                    // Default CSV column mappings are installed only when none exist, so a
                    // configuration with any mapping keeps its own. Each pair maps a name to the
                    // same name, except Username, which maps to UserName.
                    if (Configurator.Configuration.Settings.CsvMatchingSettings.Properties.Count == 0)
                    {
                        var csvProperties = new List<LdapMatching>();
                        var usernameProperty = new LdapMatching("Username", "UserName");
                        var isAdminProperty = new LdapMatching("IsAdmin", "IsAdmin");
                        var shorthandProperty = new LdapMatching("ShortHand", "ShortHand");
                        var pinProperty = new LdapMatching("Pin", "Pin");
                        var chipProperty = new LdapMatching("Chip", "Chip");
                        var adminPasswordProperty = new LdapMatching("AdminPassword", "AdminPassword");
                        var smbProperty = new LdapMatching("SMB_Pfad", "SMB_Pfad");
                        var ftpProperty = new LdapMatching("ftpPfad", "ftpPfad");

                        csvProperties.Add(usernameProperty);
                        csvProperties.Add(isAdminProperty);
                        csvProperties.Add(shorthandProperty);
                        csvProperties.Add(pinProperty);
                        csvProperties.Add(chipProperty);
                        csvProperties.Add(adminPasswordProperty);
                        csvProperties.Add(smbProperty);
                        csvProperties.Add(ftpProperty);

                        Configurator.Configuration.Settings.CsvMatchingSettings.Properties = csvProperties;
                    }

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4051
                case ConfigVersion.V4051:
                    Configurator.LoadConfig(updatePaths: false);

                    // Three more window titles are appended, again without a check for existing
                    // entries.
                    Configurator.Configuration.Settings.WindowInForegroundSetting.ForegroundWindowNames.Add("Leider ist ein Fehler aufgetreten");
                    Configurator.Configuration.Settings.WindowInForegroundSetting.ForegroundWindowNames.Add("evdanor. - Leider ist ein Fehler aufgetreten");
                    Configurator.Configuration.Settings.WindowInForegroundSetting.ForegroundWindowNames.Add("evdanor.Transfer - Leider ist ein Fehler aufgetreten");

                    // The helper is called through IPowerSettingsHelper. These two variables are
                    // reused by the V4092 case, since all switch sections share one scope.
                    var powerSettingsHelper = new PowerSettingsHelper(_log);
                    IPowerSettingsHelper iPowerSettingsHelper = powerSettingsHelper;
                    iPowerSettingsHelper.SetUsb3LinkPowerManagementToOff();

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4060
                case ConfigVersion.V4060:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4061
                case ConfigVersion.V4061:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4062
                case ConfigVersion.V4062:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4063
                case ConfigVersion.V4063:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4064
                case ConfigVersion.V4064:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4070
                case ConfigVersion.V4070:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4080
                case ConfigVersion.V4080:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4081
                case ConfigVersion.V4081:
                    Configurator.LoadConfig(updatePaths: false);

                    // Only the workflow named "Default UO HQ" is changed, and only if it exists:
                    // both blank page removers are turned off.
                    var defaultUo = Configurator.Configuration.Workflows.FirstOrDefault(wf => wf.WorkflowName == "Default UO HQ");
                    if (defaultUo != null)
                    {
                        defaultUo.EmptyPageRemover = EmptyPageRemover.Off;
                        defaultUo.EmptyPageRemoverTwain = EmptyPageRemoverTwain.None;
                    }

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4090
                case ConfigVersion.V4090:
                    Configurator.LoadConfig(updatePaths: false);

                    // Only the JbigImageAndMmrOtherPages choice is converted, to
                    // PdfRendererCompression together with Jbig2 image compression; any other
                    // choice stays as it is.
                    if (Configurator.Configuration.Settings.DocumentSettings.PdfOptionalCompressionType == PdfOptionalCompression.JbigImageAndMmrOtherPages)
                    {
                        Configurator.Configuration.Settings.DocumentSettings.PdfOptionalCompressionType = PdfOptionalCompression.PdfRendererCompression;
                        Configurator.Configuration.Settings.DocumentSettings.PdfAdvancedImageCompressionType = PdfAdvancedImageCompression.Jbig2;
                    }

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4091
                case ConfigVersion.V4091:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4092
                case ConfigVersion.V4092:
                    Configurator.LoadConfig(updatePaths: false);

                    powerSettingsHelper = new PowerSettingsHelper(_log);
                    iPowerSettingsHelper = powerSettingsHelper;
                    iPowerSettingsHelper.SetUsb3LinkPowerManagementToOff();

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4093
                case ConfigVersion.V4093:
                    Configurator.LoadConfig(updatePaths: false);
                    // The old installer is removed through VersionUpdateHelper before the UO
                    // folder order is set to Oldest on the loaded model.
                    VersionUpdateHelper.UninstallOldEvdanorMsi(_log);
                    Configurator.Configuration.Settings.ProgramSettings.UoFolderOrder = UoFolderOrder.Oldest;
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4094
                case ConfigVersion.V4094:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40100
                case ConfigVersion.V40100:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40101
                case ConfigVersion.V40101:
                    Configurator.LoadConfig(updatePaths: false);

                    var pathHelper = new InstallationPathHelper(_log);
                    // Missing elevation only logs a warning. The registry write is still
                    // attempted, pointing the value at Evdanor.Elevator.exe in the helper's
                    // working directory.
                    if (!IsElevated())
                        _log.Warn("VersionUpdate is not elevated! Modifying Registry for new sb.Elevator path could fail ...");

                    pathHelper.UpdateRegistryValue("evdanor.Elevator",
                        Path.Combine(pathHelper.GetWorkingDirectory(), "Evdanor.Elevator.exe"));

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40102
                case ConfigVersion.V40102:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40103
                case ConfigVersion.V40103:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40104
                case ConfigVersion.V40104:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40105
                case ConfigVersion.V40105:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40106
                case ConfigVersion.V40106:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40107
                case ConfigVersion.V40107:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40110
                case ConfigVersion.V40110:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40120
                case ConfigVersion.V40120:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40130
                case ConfigVersion.V40130:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40140
                case ConfigVersion.V40140:
                    Configurator.LoadConfig(updatePaths: false);
                    // Repeats the registry write of V40101, without the elevation check.
                    var pathHelper1 = new InstallationPathHelper(_log);
                    pathHelper1.UpdateRegistryValue("evdanor.Elevator",
                        Path.Combine(pathHelper1.GetWorkingDirectory(), "Evdanor.Elevator.exe"));
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V40150
                case ConfigVersion.V40150:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4100
                case ConfigVersion.V4100:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4110
                case ConfigVersion.V4110:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4111
                case ConfigVersion.V4111:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4120
                case ConfigVersion.V4120:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4130
                case ConfigVersion.V4130:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4140
                case ConfigVersion.V4140:
                    Configurator.LoadConfig(updatePaths: false);

                    // Renumbering happens only if at least one Id is shared by two or more users.
                    // In that case every user is renumbered in list order: users named
                    // Administrator get int.MaxValue, and all others get 0, 1, 2 and so on.
                    // Example: Administrator (1), user A (1) and user B (2) become 2147483647, 0
                    // and 1.
                    var duplicatedIdGroups = Configurator.Configuration.Users
                        .GroupBy(x => x.Id)
                        .Where(g => g.Count() > 1)
                        .Select(y => y.Key)
                        .ToList();

                    if (duplicatedIdGroups.Count > 0)
                    {
                        var counter = 0;

                        foreach (var user in Configurator.Configuration.Users)
                        {
                            if (user.Username == "Administrator")
                            {
                                user.Id = int.MaxValue;
                            }
                            else
                            {
                                user.Id = counter;
                                counter++;
                            }
                        }
                    }

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4150
                case ConfigVersion.V4150:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4160
                case ConfigVersion.V4160:
                    Configurator.LoadConfig(updatePaths: false);

                    var pathHelper2 = new InstallationPathHelper(_log);
                    // The Updater registry value is pointed at Evdanor.Updater.exe in the helper's
                    // working directory. V4203 repeats this step unchanged.
                    pathHelper2.UpdateRegistryValue("evdanor.Updater",
                        Path.Combine(pathHelper2.GetWorkingDirectory(), "Evdanor.Updater.exe"));

                    // Deleting the old updater copy at its fixed path is best effort. A failure is
                    // logged, and the step still saves and counts as done.
                    try
                    {
                        var sbUpdaterOldFilePath = "C:\\Evdanor\\Evdanor.bin-updates\\Evdanor.Updater.exe";

                        if (File.Exists(sbUpdaterOldFilePath))
                            File.Delete(sbUpdaterOldFilePath);
                    }
                    catch (Exception ex)
                    {
                        _log.Exception(ex);
                    }
                    
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4200
                case ConfigVersion.V4200:
                    Configurator.LoadConfig(updatePaths: false);

                    // Both hidden workflows are added through VersionUpdateHelper on the loaded
                    // model.
                    VersionUpdateHelper.AddDatevDmsApiHiddenWorkflow(_log, Configurator.Configuration);
                    VersionUpdateHelper.AddAgendaHiddenWorkflow(_log, Configurator.Configuration);

                    // Scanner is dereferenced without a null check; V2283 and V2300 create it when
                    // it is missing. The KI model type and both KI auto-update flags are set
                    // unconditionally.
                    Configurator.Configuration.Scanner.RunDetectionOnStartup = true;
                    Configurator.Configuration.Settings.KiSettings.KiModelType = KiModelType.Milestone5And6WithText;
                    Configurator.Configuration.Settings.KiSettings.KiUpdateSettings.AutoUpdateOsirisVersions = true;
                    Configurator.Configuration.Settings.KiSettings.KiUpdateSettings.AutoUpdateOsirisSettings = true;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4201
                case ConfigVersion.V4201:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4202
                case ConfigVersion.V4202:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4203
                case ConfigVersion.V4203:
                    Configurator.LoadConfig(updatePaths: false);

                    var pathHelper3 = new InstallationPathHelper(_log);
                    pathHelper3.UpdateRegistryValue("evdanor.Updater",
                        Path.Combine(pathHelper3.GetWorkingDirectory(), "Evdanor.Updater.exe"));

                    // Same best-effort deletion as in V4160: an exception is logged and not
                    // rethrown.
                    try
                    {
                        var sbUpdaterOldFilePath = "C:\\Evdanor\\Evdanor.bin-updates\\Evdanor.Updater.exe";

                        if (File.Exists(sbUpdaterOldFilePath))
                            File.Delete(sbUpdaterOldFilePath);
                    }
                    catch (Exception ex)
                    {
                        _log.Exception(ex);
                    }
                    
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4210
                case ConfigVersion.V4210:
                    Configurator.LoadConfig(updatePaths: false);
                    // Only the Default user order is changed to Custom; any other choice is kept.
                    if (Configurator.Configuration.Settings.ProgramSettings.UserOrder == UserOrder.Default)
                        Configurator.Configuration.Settings.ProgramSettings.UserOrder = UserOrder.Custom;
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4220
                case ConfigVersion.V4220:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4230
                case ConfigVersion.V4230:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4240
                case ConfigVersion.V4240:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4300
                case ConfigVersion.V4300:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4400
                case ConfigVersion.V4400:
                    Configurator.LoadConfig(updatePaths: false);
                    // Both fusion thresholds are set unconditionally, high to 0.45 and medium to
                    // 0.2.
                    Configurator.Configuration.Settings.KiSettings.SeparationFusionThresholdHigh = 0.45;
                    Configurator.Configuration.Settings.KiSettings.SeparationFusionThresholdMedium = 0.2;
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4410
                case ConfigVersion.V4410:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4420
                case ConfigVersion.V4420:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4430
                case ConfigVersion.V4430:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4440
                case ConfigVersion.V4440:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4450
                case ConfigVersion.V4450:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4460
                case ConfigVersion.V4460:
                    Configurator.LoadConfig(updatePaths: false);

                    // VersionUpdateHelper adjusts the SMTP settings on the loaded model before the
                    // save.
                    VersionUpdateHelper.SetStartTlsForSmtpOffice365Server(_log, Configurator.Configuration);
                    
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4500
                case ConfigVersion.V4500:
                    Configurator.LoadConfig(updatePaths: false);

                    // The configuration is saved before the transfer settings are touched, so a
                    // failure in the try block below cannot undo the auto-shutdown flag. Such a
                    // failure is logged, and the step still counts as done.
                    Configurator.Configuration.Settings.ProgramSettings.AutoShutdownApplication.IsEnabled = true;
                    Configurator.SaveConfig(Configurator.Configuration);

                    try
                    {
                        var configSettings = VersionUpdateHelper.GetTransferConfigSettings(_log, StoragePath.GetInstance());

                        configSettings.ProgramSettingsDefaults.AutoShutdown.IsEnabled = true;
                        // The shutdown time is stored as the text "23:59", together with the
                        // enabled flag, in the transfer configuration loaded from StoragePath.
                        configSettings.ProgramSettingsDefaults.AutoShutdown.ShutdownDateTime = "23:59";

                        VersionUpdateHelper.UpdateTransferConfig(_log, StoragePath.GetInstance(), configSettings);
                    }
                    catch (Exception e)
                    {
                        _log.Exception(e);
                    }

                    break;

                //V4510
                case ConfigVersion.V4510:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4520
                case ConfigVersion.V4520:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);

                    // Awaited after the save. Its result is handed to _log.Result and not
                    // otherwise checked, so the step finishes either way.
                    var res = await ((IPowerShellIseSetup)new PowerShellIseSetup(_log)).UninstallPowershellIseAsync();
                    _log.Result(res, "Uninstall PowerShell ISE");
                    
                    break;

                //V4600
                case ConfigVersion.V4600:
                    Configurator.LoadConfig(updatePaths: false);

                    // Automatic RA installation updates are switched on unconditionally.
                    Configurator.Configuration.Settings.RaSettings.RaUpdateSettings.AutoUpdateRaInstallation = true;

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4610
                case ConfigVersion.V4610:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4620
                case ConfigVersion.V4620:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4630
                case ConfigVersion.V4630:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4700
                case ConfigVersion.V4700:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.Configuration.Settings.UpdateSettings.DisplayNewsDialog = true;
                    
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4710
                case ConfigVersion.V4710:
                    
                    // Transfer tokens are deleted before the configuration is loaded and saved. An
                    // exception from that call ends the step before LoadConfig runs.
                    VersionUpdateHelper.DeleteTransferTokens(_log, StoragePath.GetInstance());
                    
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4720
                case ConfigVersion.V4720:
                    Configurator.LoadConfig(updatePaths: false);

                    // Colour-blind mode is switched on unconditionally.
                    Configurator.Configuration.Settings.ProgramSettings.ColorBlindModeActive = true;
                    
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4730
                case ConfigVersion.V4730:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4740
                case ConfigVersion.V4740:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4750
                case ConfigVersion.V4750:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4760
                case ConfigVersion.V4760:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4770
                case ConfigVersion.V4770:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4800
                case ConfigVersion.V4800:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4810
                case ConfigVersion.V4810:
                    Configurator.LoadConfig(updatePaths: false);

                    // Both OCR settings objects are replaced by EvdanorOcrSettings built from the
                    // current ones, which the casts below rely on. A value of -1 counts as unset:
                    // the blank page and text alignment timeouts inherit the general OcrTimeout,
                    // and document generation gets five minutes, that is 300000 ms. Any value
                    // other than -1 is kept.
                    Configurator.Configuration.Settings.OcrSettings = new EvdanorOcrSettings(Configurator.Configuration.Settings.OcrSettings);
                    if (((EvdanorOcrSettings)Configurator.Configuration.Settings.OcrSettings).OcrTimeoutBlankPageDetection == -1)
                        ((EvdanorOcrSettings)Configurator.Configuration.Settings.OcrSettings).OcrTimeoutBlankPageDetection = Configurator.Configuration.Settings.OcrSettings.OcrTimeout;
                    if (((EvdanorOcrSettings)Configurator.Configuration.Settings.OcrSettings).OcrTimeoutTextAlignmentRotation == -1)
                        ((EvdanorOcrSettings)Configurator.Configuration.Settings.OcrSettings).OcrTimeoutTextAlignmentRotation = Configurator.Configuration.Settings.OcrSettings.OcrTimeout;
                    if (((EvdanorOcrSettings)Configurator.Configuration.Settings.OcrSettings).OcrTimeoutDocumentGeneration == -1)
                        ((EvdanorOcrSettings)Configurator.Configuration.Settings.OcrSettings).OcrTimeoutDocumentGeneration = (int)TimeSpan.FromMinutes(5).TotalMilliseconds;
                    
                    // The same rules are applied to the OCR settings under KiSettings, each field
                    // inheriting from that object's own OcrTimeout.
                    Configurator.Configuration.Settings.KiSettings.OcrSettings = new EvdanorOcrSettings(Configurator.Configuration.Settings.KiSettings.OcrSettings);
                    if (((EvdanorOcrSettings)Configurator.Configuration.Settings.KiSettings.OcrSettings).OcrTimeoutBlankPageDetection == -1)
                        ((EvdanorOcrSettings)Configurator.Configuration.Settings.KiSettings.OcrSettings).OcrTimeoutBlankPageDetection = Configurator.Configuration.Settings.KiSettings.OcrSettings.OcrTimeout;
                    if (((EvdanorOcrSettings)Configurator.Configuration.Settings.KiSettings.OcrSettings).OcrTimeoutTextAlignmentRotation == -1)
                        ((EvdanorOcrSettings)Configurator.Configuration.Settings.KiSettings.OcrSettings).OcrTimeoutTextAlignmentRotation = Configurator.Configuration.Settings.KiSettings.OcrSettings.OcrTimeout;
                    if (((EvdanorOcrSettings)Configurator.Configuration.Settings.KiSettings.OcrSettings).OcrTimeoutDocumentGeneration == -1)
                        ((EvdanorOcrSettings)Configurator.Configuration.Settings.KiSettings.OcrSettings).OcrTimeoutDocumentGeneration = (int)TimeSpan.FromMinutes(5).TotalMilliseconds;
                    
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4820
                case ConfigVersion.V4820:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4900
                case ConfigVersion.V4900:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4910
                case ConfigVersion.V4910:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4920
                case ConfigVersion.V4920:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4930
                case ConfigVersion.V4930:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4940
                case ConfigVersion.V4940:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4950
                case ConfigVersion.V4950:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V4960
                case ConfigVersion.V4960:
                    Configurator.LoadConfig(updatePaths: false);

                    // Applied only when MailReceiverSettings exists. The folder name "Posteingang"
                    // then replaces whatever name was set.
                    if(Configurator.Configuration.Settings.MailReceiverSettings != null)
                        Configurator.Configuration.Settings.MailReceiverSettings.Microsoft365MailFolderName = "Posteingang";

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V4970
                case ConfigVersion.V4970:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V41000
                case ConfigVersion.V41000:
                    Configurator.LoadConfig(updatePaths: false);

                    // The mail text configuration is created through VersionUpdateHelper, before
                    // the main configuration is saved.
                    VersionUpdateHelper.CreateMailTexteConfig(_log);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V41100
                case ConfigVersion.V41100:
                    Configurator.LoadConfig(updatePaths: false);

                    // Adds one more window title, sets startup task concurrency to 1, and then
                    // lets VersionUpdateHelper migrate the workflow extended settings on the
                    // loaded model.
                    Configurator.Configuration.Settings.WindowInForegroundSetting.ForegroundWindowNames.Add("Es wurde kein Scanner gefunden");
                    Configurator.Configuration.Settings.PerformanceSettings.MaxStartupGroupTaskConcurrency = 1;

                    VersionUpdateHelper.MigrateWorkflowExtendedSettings(_log, Configurator.Configuration);

                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V41110
                case ConfigVersion.V41110:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41120
                case ConfigVersion.V41120:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V41200
                case ConfigVersion.V41200:
                    Configurator.LoadConfig(updatePaths: false);

                    Configurator.Configuration.Settings.WindowsUpdateCheckDialogSetting.IsEnabled = true;
                    Configurator.Configuration.Settings.WindowsUpdateCheckDialogSetting.EnableOnlyForWindows10UpdateRequired = true;
                    Configurator.Configuration.Settings.WindowsUpdateCheckDialogSetting.StartingHour = 15;
                    Configurator.Configuration.Settings.WindowsUpdateCheckDialogSetting.CheckIntervalInMinutes = 30;
                    
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V41210
                case ConfigVersion.V41210:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41300
                case ConfigVersion.V41300:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41310
                case ConfigVersion.V41310:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41320
                case ConfigVersion.V41320:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41330
                case ConfigVersion.V41330:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41340
                case ConfigVersion.V41340:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41400
                case ConfigVersion.V41400:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41410
                case ConfigVersion.V41410:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41420
                case ConfigVersion.V41420:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41430
                case ConfigVersion.V41430:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41440
                case ConfigVersion.V41440:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41450
                case ConfigVersion.V41450:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41460
                case ConfigVersion.V41460:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41470
                case ConfigVersion.V41470:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41480
                case ConfigVersion.V41480:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41500
                case ConfigVersion.V41500:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41510
                case ConfigVersion.V41510:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V41520
                case ConfigVersion.V41520:
                    Configurator.LoadConfig(updatePaths: false);

                    // DATEV transfer tokens are removed through VersionUpdateHelper, with
                    // StoragePath giving their location.
                    VersionUpdateHelper.DeleteDatevTransferTokens(_log, StoragePath.GetInstance());
                    
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41530
                case ConfigVersion.V41530:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41540
                case ConfigVersion.V41540:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41600
                case ConfigVersion.V41600:
                    Configurator.LoadConfig(updatePaths: false);

                    // The upload hook runs on the state loaded here, before the performance
                    // settings change. A failure is logged and does not stop the step. Afterwards
                    // startup groups run in parallel with concurrency 3, replacing the 1 set by
                    // V41100 when both steps run.
                    if (OnConfigUploadRequested != null)
                    {
                        try
                        {
                            await OnConfigUploadRequested.Invoke();
                        }
                        catch (Exception e)
                        {
                            _log.Exception(e);
                        }
                    }

                    Configurator.Configuration.Settings.PerformanceSettings.StartupGroupsExecuteParallel = true;
                    Configurator.Configuration.Settings.PerformanceSettings.MaxStartupGroupTaskConcurrency = 3;
                    
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41601
                case ConfigVersion.V41601:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V41610
                case ConfigVersion.V41610:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                
                //V41611
                case ConfigVersion.V41611:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                
                //V41612
                case ConfigVersion.V41612:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                
                //V41613
                case ConfigVersion.V41613:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                
                //V41614
                case ConfigVersion.V41614:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                
                //V41615
                case ConfigVersion.V41615:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41620
                case ConfigVersion.V41620:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V41630
                case ConfigVersion.V41630:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;

                //V41700
                case ConfigVersion.V41700:
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                //V5000
                case ConfigVersion.V5000:
                    // The last version in the chain here only loads and saves, like the other
                    // steps that need no changes.
                    Configurator.LoadConfig(updatePaths: false);
                    Configurator.SaveConfig(Configurator.Configuration);
                    break;
                
                // Error
                case ConfigVersion.Unknown:
                    // Unknown is rejected before the loop, but it can still appear in the list if
                    // its enum value lies above the stored version. It then only logs a warning,
                    // and SaveConfigVersion below still writes its description.
                    _log.Warn("Version number unknown!");
                    break;

                // unused but needed
                case ConfigVersion.V2000:
                case ConfigVersion.V2018:
                case ConfigVersion.V2021:
                    break;

                // Failsafe
                default:
                    // Any enum value without a case of its own lands here. The current file is
                    // moved aside and regenerated, and the loop then continues with the later
                    // steps on the new file.
                    _log.Warn("default Version found");
                    HandleInvalidVersionNoError();
                    break;
            }

            // The version is written after every step, not once at the end, so a later failure
            // leaves the file marked with the last step that finished. A missing ConfigVersion
            // element only causes a warning, and the loop goes on.
            if (!SaveConfigVersion(xmlConfigFile, CommonHelper.GetDescription(vers)))
                _log.Warn("Version number could not be saved!");

            // The pre-increment reports 1 of N after the first step and N of N after the last.
            eventArgs = new UpdateProcessEventArgs { CurrentStep = ++currentUpdateProcessStep, MaxSteps = versionsToGoThrough.Count };
            UpdateProcessProgress?.Invoke("VersionUpdate", eventArgs);
        }

        // Reached only after every listed step has run and its version has been written.
        return true;
    }

    /// <summary>
    /// Asks WindowsIdentityHelper whether the current process runs elevated. Only the V40101 step
    /// uses it, and there it decides whether to log a warning.
    /// </summary>
    private bool IsElevated()
    {
        var identityHelper = new WindowsIdentityHelper(_log, new ProcessUtil2(_log));
        return identityHelper.IsApplicationElevated();
    }
}
