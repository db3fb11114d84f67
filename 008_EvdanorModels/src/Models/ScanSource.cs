/*
 * Defines the scan source configuration types for XmlSerializer and DataContractSerializer: a
 * ScanSource base with API, TWAIN, file and folder variants, each with its own settings object,
 * plus the ImportedItem and CleanUpSettings hierarchies. The XmlInclude and KnownType attributes
 * on each base class let a value declared as the base type round-trip as its concrete subclass.
 * Constructors create the settings objects and lists, so a freshly constructed source has none of
 * them null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Evdanor.Models.Enums.Twain;
using Evdanor.Models.Helpers;

namespace Evdanor.Models.Models
{
    /// <summary>
    /// Each subclass must be listed in both attribute sets; without an entry, serializing a
    /// ScanSource-typed member that holds that subclass fails, so a new source type needs adding
    /// here too.
    /// </summary>
    [XmlInclude(typeof(ApiScanSource))]
    [XmlInclude(typeof(TwainScanSource))]
    [XmlInclude(typeof(FileScanSource))]
    [XmlInclude(typeof(FolderScanSource))]
    [KnownType(typeof(ApiScanSource))]
    [KnownType(typeof(TwainScanSource))]
    [KnownType(typeof(FileScanSource))]
    [KnownType(typeof(FolderScanSource))]
    public class ScanSource
    {
        public bool IsEnabled { get; set; }
        public int OrderId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string SerialNumber { get; set; }
        public ScanSourceType SourceType { get; set; }
        public string Description { get; set; }
        public string IconSvgPath { get; set; }
        public string IconImagePath { get; set; }
        /// <summary>
        /// XmlSerializer skips this list, so imported items never reach the XML form and a
        /// deserialized source starts with the empty list the constructor creates.
        /// </summary>
        [XmlIgnore]
        public List<ImportedItem> ImportedItems { get; set; }
        
        public ScanSource()
        {
            ImportedItems = new List<ImportedItem>();
        }

        public override string ToString()
        {
            return $"ScanSource - IsEnabled: {IsEnabled}, OrderId: {OrderId}, Name: '{Name}', SourceType: '{SourceType}'";
        }
    }

    /// <summary>
    /// ImportedItem has no members; it is the shared element type for ImportedItems, and these
    /// attributes let that list carry the three concrete kinds when serialized.
    /// </summary>
    [XmlInclude(typeof(EmailImportedItem))]
    [XmlInclude(typeof(FileImportedItem))]
    [XmlInclude(typeof(FolderImportedItem))]
    [KnownType(typeof(EmailImportedItem))]
    [KnownType(typeof(FileImportedItem))]
    [KnownType(typeof(FolderImportedItem))]
    public class ImportedItem
    {
    }

    public class EmailImportedItem : ImportedItem
    {
        public string EmailId { get; set; }
        public override string ToString()
        {
            // String concatenation treats a null EmailId as empty, giving EmailImportedItem -
            // EmailId: ''.
            return "EmailImportedItem - EmailId: '" + EmailId + "'";
        }
    }

    public class FileImportedItem : ImportedItem
    {
        public string File { get; set; }
        public override string ToString()
        {
            return "FileImportedItem - File: '" + File + "'";
        }
    }

    public class FolderImportedItem : ImportedItem
    {
        public string File { get; set; }
        
        public override string ToString()
        {
            return "FolderImportedItem - File: '" + File + "'";
        }
    }

    public class ApiScanSource : ScanSource
    {
        public string Host { get; set; }
        public ScanSourceApiType ApiType { get; set; }
        public ApiScanSettings ApiScanSettings { get; set; }
        
        public ApiScanSource()
        {
            // ApiScanSettings is a list of strings, so a new API source starts with an empty
            // collection rather than null.
            ApiScanSettings = new ApiScanSettings();
        }

        public override string ToString()
        {
            return $"ApiScanSource - IsEnabled: {IsEnabled}, OrderId: {OrderId}, Name: '{Name}', SourceType: '{SourceType}', ApiType: '{ApiType}', Host: '{Host}'";
        }
    }

    public class TwainScanSource : ScanSource
    {
        public TwainScanSettings TwainScanSettings { get; set; }
        
        public TwainScanSource()
        {
            // Only the settings object is created; its Dpi starts at 300 and its ColorMode at
            // BlackWhite, the zero member.
            TwainScanSettings = new TwainScanSettings();       
        }        
    }

    public class FileScanSource : ScanSource
    {
        public FileScanSettings FileScanSettings { get; set; }
        /// <summary>
        /// This CleanUpSettings is a separate property typed FileCleanUpSettings; ScanSource itself
        /// declares no cleanup member, so each variant carries its own.
        /// </summary>
        public FileCleanUpSettings CleanUpSettings { get; set; }
        
        public FileScanSource()
        {
            FileScanSettings = new FileScanSettings();
            CleanUpSettings = new FileCleanUpSettings();
        }
    }
    
    public class FolderScanSource : ScanSource
    {
        public FolderScanSettings FolderScanSettings { get; set; }
        public FolderCleanUpSettings CleanUpSettings { get; set; }
        
        public FolderScanSource()
        {
            FolderScanSettings = new FolderScanSettings();
            CleanUpSettings = new FolderCleanUpSettings();
        }        
    }

    public class FileScanSettings
    {
        public bool Multiselect { get; set; }
        public string Filter { get; set; }
        public string InitialDirectory { get; set; }

        public List<string> AllowedFileExtensions { get; set; }
        
        public FileScanSettings()
        {
            // Created empty here, so callers can add extensions without a null check unless the
            // property is later set to null.
            AllowedFileExtensions = new List<string>();
        }
    }
    
    public class FolderScanSettings
    {
        public string ImportFolderPath { get; set; }
        public List<string> ImportFileExtensions { get; set; }
        public string SearchPattern { get; set; }
        public bool ImportSubFolders { get; set; }
        public bool ImportSubFoldersRecursive { get; set; }
     
        public FolderScanSettings()
        {
            ImportFileExtensions = new List<string>();
        }
    }

    /// <summary>
    /// Same pattern as ScanSource: the empty base lets cleanup settings be declared
    /// polymorphically, and each subclass must be listed to serialize through a base-typed member.
    /// </summary>
    [XmlInclude(typeof(EmailCleanUpSettings))]
    [XmlInclude(typeof(FileCleanUpSettings))]
    [XmlInclude(typeof(FolderCleanUpSettings))]
    [KnownType(typeof(EmailCleanUpSettings))]
    [KnownType(typeof(FileCleanUpSettings))]
    [KnownType(typeof(FolderCleanUpSettings))]
    public class CleanUpSettings
    {
    }

    public class EmailCleanUpSettings : CleanUpSettings
    {
        public EmailCleanUpMode CleanUpMode { get; set; }
        public string ArchivFolder { get; set; }
        public string MoveToFolder { get; set; }
    }
    
    public class FileCleanUpSettings : CleanUpSettings
    {
        public FileCleanUpMode CleanUpMode { get; set; }
        public string MoveToFolder { get; set; }
    }

    public class FolderCleanUpSettings : CleanUpSettings
    {
        public FolderCleanUpMode CleanUpMode { get; set; }
        public string MoveToFolder { get; set; }
    }

    public class TwainScanSettings
    {
        /// <summary>
        /// A new settings object defaults to 300 dpi; ColorMode has no initializer and so starts at
        /// 0.
        /// </summary>
        public int Dpi { get; set; } = 300;
        public Workflow.WorkflowTypes.ColorMode ColorMode { get; set; }
    }
    
    /// <summary>
    /// Deriving from List&lt;string&gt; makes XmlSerializer write it as a collection of string
    /// elements rather than as an object with properties.
    /// </summary>
    public class ApiScanSettings : List<string>
    {
    
    }
    
    public class ApiScanSetting
    {
        public string KeyValue { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; the other overload only sets
        /// KeyValue.
        /// </summary>
        public ApiScanSetting()
        {
            
        }
        
        public ApiScanSetting(string keyValue)
        {
            KeyValue = keyValue;
        }
    }
}
