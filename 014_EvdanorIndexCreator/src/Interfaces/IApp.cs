using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Evdanor.ApiAuthentication;
using Evdanor.ApiAuthentication.Interfaces;
using Evdanor.ApiClient.Models;
using Evdanor.Datev.DesktopAPIs.Interfaces;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Models;
using Evdanor.IndexCreator.Models.Enums;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Agenda;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevPersonnel;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Version = System.Version;

namespace Evdanor.IndexCreator.Interfaces;

/// <summary>
/// Defines the contract for the main application object in the IndexCreator application,
/// including services for logging, notification, licensing, and DATEV authentication.
/// </summary>
public interface IApp
{
    /// <summary>
    /// Gets the logger used to write log messages.
    /// </summary>
    ILogger Logger { get; }

    /// <summary>
    /// Gets the notifier used to display toast notifications to the user.
    /// </summary>
    INotifier Notifier { get; }

    /// <summary>
    /// Gets the GdPicture activation manager used to ensure a valid image processing license is present.
    /// </summary>
    IGdPictureActivation GdPictureActivation { get; }

    /// <summary>
    /// Gets the register content manager.
    /// </summary>
    IRegisterContentManager RegisterContentManager { get; }

    /// <summary>
    /// Gets the DATEV authentication service configured for MyTaxes synchronization.
    /// </summary>
    IDatevAuth DatevMsAuth { get; }

    /// <summary>
    /// Gets the DATEV authentication service configured for UnternehmenOnline (UO) synchronization.
    /// </summary>
    IDatevAuth DatevUoAuth { get; }

    /// <summary>
    /// Gets the DATEV authentication service configured for Personalakte synchronization.
    /// </summary>
    IDatevAuth DatevPersonalAkteAuth { get; }

    /// <summary>
    /// Gets the DATEV Online API client.
    /// </summary>
    Datev.OnlineAPIs.Interfaces.Public.IDatevOnlineApis DatevOnlineApis { get; }

    /// <summary>
    /// Gets the agenda authentication manager.
    /// </summary>
    AgendaApi AgendaAuth { get; }

    /// <summary>
    /// Gets the DATEV Desktop API client.
    /// </summary>
    IDatevDesktopApis DatevDesktopApis { get; }

    /// <summary>
    /// Gets the license service that validates and provides access to the license configuration.
    /// </summary>
    ILicenseService LicenseService { get; }

    /// <summary>
    /// Gets the absolute path to the user-specific application data directory.
    /// </summary>
    string UserDir { get; }

    /// <summary>
    /// Gets the WPF dispatcher associated with the main application window.
    /// </summary>
    Dispatcher Dispatcher { get; }

    /// <summary>
    /// Gets the application main window instance.
    /// </summary>
    Window MainWindow { get; }

    /// <summary>
    /// Gets or sets the persistent configuration settings.
    /// </summary>
    IndexCreatorConfigSettings ConfigSettings { get; set; }

    /// <summary>
    /// Gets a value indicating whether an application update is available.
    /// </summary>
    bool UpdateAvailable { get; }

    /// <summary>
    /// Gets version information of the remote application version if an update is available.
    /// </summary>
    UpdateCheckVersionInfo VersionInfo { get; }

    /// <summary>
    /// Gets the date and time of the last update check.
    /// </summary>
    DateTime LastUpdateCheck { get; }

    /// <summary>
    /// Gets or sets the active structure type.
    /// </summary>
    StructureType StructureType { get; set; }

    /// <summary>
    /// Gets or sets the current structure selection tree for the active <see cref="StructureType"/>.
    /// </summary>
    ObservableCollection<StructureSelection> StructureSelection { get; set; }

    /// <summary>
    /// Gets or sets the DATEV UnternehmenOnline structure.
    /// </summary>
    DatevUoStructure DatevUoStructure { get; set; }

    /// <summary>
    /// Gets or sets the saved DATEV UnternehmenOnline structure used for caching.
    /// </summary>
    SavedStructure DatevUoSavedStructure { get; set; }

    /// <summary>
    /// Gets or sets the structure selection tree for the UnternehmenOnline structure.
    /// </summary>
    List<StructureSelection> DatevUoStructureSelection { get; set; }

    /// <summary>
    /// Gets or sets the DATEV MyTaxes structure.
    /// </summary>
    DatevMyTaxesStructure DatevMyTaxesStructure { get; set; }

    /// <summary>
    /// Gets or sets the saved DATEV MyTaxes structure used for caching.
    /// </summary>
    SavedStructure DatevMyTaxesSavedStructure { get; set; }

    /// <summary>
    /// Gets or sets the agenda structure.
    /// </summary>
    AgendaStructure AgendaStructure { get; set; }

    /// <summary>
    /// Gets or sets the saved agenda structure used for caching.
    /// </summary>
    SavedStructure AgendaSavedStructure { get; set; }

    /// <summary>
    /// Gets or sets the DATEV Personalakte structure.
    /// </summary>
    DatevPersonnels DatevPersonalAkteStructure { get; set; }

    /// <summary>
    /// Gets or sets the saved DATEV Personalakte structure used for caching.
    /// </summary>
    SavedStructure DatevPersonalAkteSavedStructure { get; set; }

    /// <summary>
    /// Gets or sets the structure selection tree for the agenda structure.
    /// </summary>
    List<StructureSelection> AgendaStructureSelection { get; set; }

    /// <summary>
    /// Gets or sets the structure selection tree for the MyTaxes structure.
    /// </summary>
    List<StructureSelection> DatevMyTaxesStructureSelection { get; set; }

    /// <summary>
    /// Gets or sets the DATEV DMS structure.
    /// </summary>
    DmsStructure DatevDmsStructure { get; set; }

    /// <summary>
    /// Gets or sets the structure selection tree for the DMS structure.
    /// </summary>
    List<StructureSelection> DatevDmsStructureSelection { get; set; }

    /// <summary>
    /// Gets or sets the structure selection tree for the Personalakte structure.
    /// </summary>
    List<StructureSelection> DatevPersonalAkteStructureSelection { get; set; }

    /// <summary>
    /// Gets the MyTaxes token file path.
    /// </summary>
    string DatevMsTokenFile { get; }

    /// <summary>
    /// Gets the UnternehmenOnline token file path.
    /// </summary>
    string DatevUoTokenFile { get; }

    /// <summary>
    /// Gets the Personalakte token file path.
    /// </summary>
    string DatevPersonalAkteTokenFile { get; }

    /// <summary>
    /// Occurs when an update check found a newer version.
    /// </summary>
    event EventHandler<UpdateCheckEventArgs> UpdateSearched;

    /// <summary>
    /// Persists the current <see cref="ConfigSettings"/>.
    /// </summary>
    void SaveConfig();

    /// <summary>
    /// Gets the user-specific application data directory.
    /// </summary>
    /// <returns>The absolute path to the user folder.</returns>
    string GetUserDir();

    /// <summary>
    /// Gets the PDF storage location.
    /// </summary>
    /// <returns>The absolute path used to store generated PDFs.</returns>
    string GetPdfStorageLocation();

    /// <summary>
    /// Gets the user-specific application data directory with a sub folder appended.
    /// </summary>
    /// <param name="subFolder">Sub folder relative to the user directory.</param>
    /// <returns>The absolute path.</returns>
    string GetUserDir(string subFolder);

    /// <summary>
    /// Gets the directory used for structure caching files.
    /// </summary>
    /// <returns>The absolute path.</returns>
    string GetStructureCacheDir();

    /// <summary>
    /// Gets the absolute path of the current table-of-contents file.
    /// </summary>
    /// <returns>The absolute path of the TOC file.</returns>
    string GetTocFileName();

    /// <summary>
    /// Initializes the table-of-contents file.
    /// </summary>
    void InitTocFile();

    /// <summary>
    /// Checks for application updates.
    /// </summary>
    void CheckUpdates();

    /// <summary>
    /// Starts an asynchronous update check.
    /// </summary>
    void CheckUpdatesAsync();

    /// <summary>
    /// Gets the local application version.
    /// </summary>
    /// <returns>The local version.</returns>
    Version GetLocalVersion();

    /// <summary>
    /// Gets the copyright string.
    /// </summary>
    /// <returns>The copyright string.</returns>
    string GetCopyright();

    /// <summary>
    /// Checks whether a default PDF application is registered in the operating system.
    /// </summary>
    /// <returns><c>true</c> if a default PDF application was found; otherwise <c>false</c>.</returns>
    bool DefaultPdfApplicationFound();

    /// <summary>
    /// Checks whether the WebView2 runtime is installed.
    /// </summary>
    /// <returns><c>true</c> if the WebView2 runtime is present; otherwise <c>false</c>.</returns>
    bool WebView2RuntimeFound();

    /// <summary>
    /// Initializes the toast notifier used for user feedback.
    /// </summary>
    /// <returns><c>true</c> when the notifier could be initialized; otherwise <c>false</c>.</returns>
    bool InitNotifier();

    /// <summary>
    /// Asynchronously initializes DATEV API settings.
    /// </summary>
    Task InitDatevApiSettingsAsync();
}
