/*
 * Supplies the default configuration for the transfer application as one object graph. The
 * constructor fills almost every member with a fresh nested object, so code reading a new instance
 * can dereference them without null checks. The nested classes carry their own field or property
 * initialisers, which the constructor's object initialisers partly repeat and partly override.
 * Object initialisers run after field initialisers, so a value listed in the constructor wins over
 * the one on the nested class, and changing a default may need edits in both places. Members mix
 * public fields and properties, and several marked Obsolete are still filled.
 */
using System;
using System.Collections.Generic;
using Evdanor.Config.Interfaces;
using Evdanor.Models.Components;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Enums.Datev;
using Evdanor.Models.Models.Workflow;

namespace Evdanor.Config.Models
{
    public class TransferConfigSettings
    {

        #region public class Properties

        /// <summary>
        /// Each assignment here is independent; none reads another member, so their order does not
        /// matter.
        /// </summary>
        public TransferConfigSettings()
        {
            // Joins the common application data folder with a fixed relative path that starts and
            // ends with a backslash; if the folder is C:\ProgramData, the result begins with
            // C:\ProgramData\ and ends in a backslash, so file names can be appended directly. The
            // hard-coded backslashes make it a Windows-style path.
            ProgramDataPath = GetProgramDataFolder() + @"\Example Vendor\Evdanor.Transfer\";

            // The obsolete license string starts empty instead of null.
            TransferLicense = "";

            // Repeats the ProgramSettings field initialisers for the members listed;
            // ListOrderDescending, AutoShutdown and ShowStructureLoadedDialogs are not listed and
            // keep their field values: true, a new AutoShutdown and true.
            ProgramSettingsDefaults = new ProgramSettings()
                                      {
                                          ExecuteQueueDefault           = true,
                                          DeleteFinishedJobsDefault     = true,
                                          EnableSqlLog                  = false,
                                          EnableWinScpLog               = false,
                                          WinScpLogLevel                = 0,
                                          StartMinimized                = true,
                                          Culture                       = "de-DE",
                                          DemoMode                      = false,
                                          StatusbarVisible              = false,
                                          MaxListEntries                = 50,
                                          RemoveFinishedJobsFromList    = false
                                      };

            // The same three values as the AutoRestartSettings field initialisers, so this object
            // equals a bare new AutoRestartSettings().
            AutoRestartSettingsDefaults = new AutoRestartSettings()
                                          {
                                              UseAutoRestart           = true,
                                              AutoRestartAfterSeconds  = 30,
                                              AutoRestartRetryCount    = 3
                                          };

            // Shows transfer, success and error jobs and hides deleted ones, again matching the
            // QueueJobFilter field values.
            QueueJobFilterDefaults = new QueueJobFilter()
                                     {
                                         ShowTransferJobsDefault = true,
                                         ShowSuccessJobsDefault  = true,
                                         ShowErrorJobsDefault    = true,
                                         ShowDeletedJobsDefault  = false
                                     };

            // The DatevSettings constructor already sets UseDatevSmartcard to true and Timeout to
            // 600, and the other listed values equal their type defaults, so this initialiser
            // changes nothing; unlisted members such as FetchStructuresAtStart stay null and
            // LoadDatevAtStartup stays false.
            DatevSettingsDefaults = new DatevSettings()
                                    {
                                        UseSystemBrowser               = false,
                                        UseDatevSmartcard              = true,
                                        Timeout                        = 600,
                                        AuthenticationWarningTimeout   = 0,
                                        HideClientNames                = false
                                    };

            // Each demo structure object is built with its parameterless constructor, so none of
            // the three fields is null.
            DatevUoDemoStructureSettings   = new DatevUoDemoStructureSettings();
            DatevMyTaxDemoStructureSettings = new DatevMyTaxDemoStructureSettings();
            DatevDmsDemoStructureSettings  = new DatevDmsDemoStructureSettings();

            // Proxy use is off, and the address and credentials are empty strings instead of the
            // null a bare new DatevProxy() would leave.
            DatevProxySettings = new DatevProxy()
                                 {
                                     UseWebProxy          = false,
                                     ProxyAddress         = "",
                                     ProxyUsername        = "",
                                     ProxyPassword        = "",
                                     BypassProxyOnLocal   = false
                                 };

            // No cache entries exist by default; each cache has to be added to the list before it
            // is configured.
            CacheSettings = new List<Cache>();
            // Fills the obsolete Email defaults with a subject, a plain-text body, an HTML body
            // and Timeout 100000; EnableSSL is not set and stays false. The verbatim plain-text
            // string keeps its line breaks and leading spaces exactly as written.
            EmailSettings = new Email()
                            {
                                Subject = "Evdanor Dokumente",
                                PlainContent = @"
 Sehr geehrte Damen und Herren, 

 im Anhang dieser E-Mail finden Sie ihre gescannten Dokumente. 

 Mit freundlichen Grüßen 
 Ihr evdanor. Team",
                                HTMLContent = @"<html lang='de-DE'><html lang='de-DE'><head><meta http-equiv='Content-Type' content='text/html; charset=UTF-8'><title>evdanor. Webshop</title><style type='text/css'>a:hover,a:visited,a:focus{color: #333 !important;text-decoration: underline;}</style></head><body leftmargin='0' marginwidth='0' topmargin='0' marginheight='0' offset='0' style='padding: 0;'><div id='wrapper' dir='ltr' style='background-color: #f7f7f7; margin: 0; padding: 70px 0; width: 100%; -webkit-text-size-adjust: none;'><table border='0' cellpadding='0' cellspacing='0' height='100%' width='100%'><tr><td align='center' valign='top'><div id='template_header_image'><p style='margin-top: 0;'><img src='https://support.evdanor.example/resources/evdanor.Mail/logo-email-evdanor-schwarz.png' alt='evdanor. Webshop' style='border: none; display: inline-block; font-size: 14px; font-weight: bold; height: auto; outline: none; text-decoration: none; text-transform: capitalize; vertical-align: middle; margin-left: 0; margin-right: 0;'></p></div><table border='0' cellpadding='0' cellspacing='0' width='600' id='template_container' style='background-color: #ffffff; border: 1px solid #dedede; box-shadow: 0 1px 4px rgba(0, 0, 0, 0.1); border-radius: 3px;'><tr><td align='center' valign='top'><!--Header--><table border='0' cellpadding='0' cellspacing='0' width = '600' id = 'template_header' style = 'background-color: #86BD28; color: #202020; border-bottom: 0; font-weight: bold; line-height: 100%; vertical-align: middle; font-family: 'Helvetica Neue', Helvetica, Roboto, Arial, sans-serif; border-radius: 3px 3px 0 0;'><tr><td id='header_wrapper' style='padding: 36px 48px; display: block;'><h1 style='font-family: ""Helvetica Neue"", Helvetica, Roboto, Arial, sans-serif; font-size: 25px; font-weight: normal; line-height: 150%; margin: 0; text-align: left; text-shadow: 0 1px 0 #abcd4c; color: #202020;'> evdanor. Dokumente </h1></td></tr></table><!--End Header--></td></tr><tr><td align='center' valign='top'><!--Body--> <table border='0' cellpadding = '0' cellspacing = '0' width = '600' id = 'template_body'><tr><td valign='top' id='body_content' style='background-color: #ffffff;'><!--Content--><table border='0' cellpadding='20' cellspacing='0' width='100%'><tr><td valign='top' style='padding: 48px 48px 32px;'><div id='body_content_inner' style='color: #4a4a49; font-family: 'Helvetica Neue', Helvetica, Roboto, Arial, sans-serif; font-size: 14px; line-height: 150%; text-align: left;'><p style='margin: 0 0 16px;'>Sehr geehrte Damen und Herren, </p><p style='margin: 0 0 16px;'> im Anhang dieser E-Mail finden Sie Ihre gescannten Dokumente.</p><p style='margin: 0 0 16px;'> Mit freundlichen Gr&uuml;&szlig;en<br> Ihr evdanor.Team </p></div></td></tr></table><!--End Content--></td></tr></table><!--End Body--></td></tr></table></td></tr><tr><td align='center' valign='top'><!--Footer--><table border='0' cellpadding='10' cellspacing='0' width='600' id='template_footer'><tr><td valign='top' style='padding: 0; border-radius: 6px;'><table border='0' cellpadding='10' cellspacing='0' width='100%'><tr><td colspan='2' valign='middle' id='credit' style='border-radius: 6px; border: 0; color: #777776; font-family: 'Helvetica Neue', Helvetica, Roboto, Arial, sans-serif; font-size: 12px; line-height: 150%; text-align: center; padding: 24px 0;'><center><p style='margin: 0 0 16px;'> evdanor.Webshop | www.evdanor.example </p></center></td></tr></table></td></tr></table><!--End Footer--></td></tr></table></div></body></html>",
                                Timeout = 100000
                            };

            // TimeoutInSeconds 600 overrides the class default of 60, while 15 repeats the class
            // default.
            WinScpSettingsDefaults = new WinScpSettings()
                                     {
                                         TimeoutInSeconds                = 600,
                                         ServerResponseTimeoutInSeconds  = 15
                                     };
            // A new LicenseSettings starts with an empty ActivationKey.
            LicenseSettings = new LicenseSettings();
            // The parameterless DatevDmsSettings gives DmsServer1 a new DmsServer(1) and Protocol
            // "https"; hosts, credentials and DmsServer2 stay null and Port stays 0.
            DatevDmsSettings = new DatevDmsSettings();
            // Token validation is switched on here, whereas a bare SecuritySettings leaves it
            // false.
            SecuritySettings = new SecuritySettings()
                               {
                                   EnableTokenValidation = true
                               };
            // All Belegebox connection strings stay null and Port stays 0 until configured.
            BelegeboxSettings = new BelegeboxConfigSettings();
            // MetadataTransferSettings starts disabled with an empty header list. After this line
            // every reference member except EmailSettingsDefaults has been assigned, so that one
            // is null on a new instance.
            MetadataTransferSettings = new MetadataTransferSettings();
        }

        /// <summary>
        /// Pfad zum ProgramData Ordner
        /// </summary>
        public string ProgramDataPath;

        /// <summary>
        /// Lizenzschlüssel
        /// </summary>
        [Obsolete]
        public string TransferLicense { get; set; }

        /// <summary>
        /// Program Standardvoreinstellungen.
        /// </summary>
        public ProgramSettings ProgramSettingsDefaults;

        /// <summary>
        /// Defaults für den automatischen Neustart
        /// </summary>
        public AutoRestartSettings AutoRestartSettingsDefaults;

        /// <summary>
        /// Queuefiltereinstellungen.
        /// </summary>
        public QueueJobFilter QueueJobFilterDefaults;

        /// <summary>
        /// Einstellungen für den DatevDemoMode
        /// </summary>
        public DatevUoDemoStructureSettings DatevUoDemoStructureSettings;
        public DatevMyTaxDemoStructureSettings DatevMyTaxDemoStructureSettings;
        public DatevDmsDemoStructureSettings DatevDmsDemoStructureSettings;

        /// <summary>
        /// DATEV Einstellungen.
        /// </summary>
        public DatevSettings DatevSettingsDefaults;

        /// <summary>
        /// Proxy Einstellungen für DATEV-API
        /// </summary>
        public DatevProxy DatevProxySettings;

        /// <summary>
        /// E-Mail Einstellungen
        /// </summary>
        [Obsolete]
        public Email EmailSettings;

        /// <summary>
        /// E-Mail Einstellungen
        /// </summary>
        public MailSettings EmailSettingsDefaults;

        /// <summary>
        /// Declared as the abstract Cache, so XmlSerializer can only handle the subtypes named by
        /// the XmlInclude attributes on Cache; a new subtype has to be added there as well.
        /// </summary>
        public List<Cache> CacheSettings { get; set; }

        /// <summary>
        /// WinSCP Einstellungen
        /// </summary>
        public WinScpSettings? WinScpSettingsDefaults;

        /// <summary>
        /// Licenseeinstellungen
        /// </summary>
        public LicenseSettings? LicenseSettings;

        /// <summary>
        /// Defaultklasse für die Verbindung zum DATEV DMS
        /// </summary>
        public DatevDmsSettings? DatevDmsSettings { get; set; }

        public SecuritySettings SecuritySettings { get; set; }

        /// <summary>
        /// Defaultklasse für die Verbindung zum Belegebox
        /// </summary>
        public BelegeboxConfigSettings? BelegeboxSettings { get; set; }

        /// <summary>
        /// Einstellungen für die Metadatenübertragung
        /// </summary>
        public MetadataTransferSettings? MetadataTransferSettings { get; set; }

        #endregion

        #region private class Properties

        /// <summary>
        /// Returns the common application data folder for the current platform; GetFolderPath
        /// returns an empty string when the folder cannot be found, which would make
        /// ProgramDataPath start with a backslash.
        /// </summary>
        private string GetProgramDataFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        #endregion

        #region public class classes

        /// <summary>
        /// Field initialisers give every instance the same defaults, whether it is created by the
        /// constructor above or anywhere else.
        /// </summary>
        [Serializable]
        public class ProgramSettings
        {
            public bool ExecuteQueueDefault = true;
            public bool DeleteFinishedJobsDefault = true;
            public bool ListOrderDescending = true;
            public bool EnableSqlLog;
            public bool EnableWinScpLog;
            public int WinScpLogLevel;
            public bool StartMinimized = true;
            public string Culture = "de-DE";
            public bool DemoMode;
            public bool StatusbarVisible;
            public int MaxListEntries = 50;
            public bool RemoveFinishedJobsFromList;
            /// <summary>
            /// Each ProgramSettings gets its own AutoShutdown instance built from fixed arguments,
            /// so instances do not share it unless it is reassigned.
            /// </summary>
            public AutoShutdown AutoShutdown = new AutoShutdown(true, "19:00");
            public bool ShowStructureLoadedDialogs = true;
        }

        [Serializable]
        public class AutoRestartSettings
        {
            public bool UseAutoRestart = true;
            public int AutoRestartAfterSeconds = 30;
            public int AutoRestartRetryCount = 3;
        }

        [Serializable]
        public class QueueJobFilter
        {
            public bool ShowTransferJobsDefault = true;
            public bool ShowSuccessJobsDefault = true;
            public bool ShowErrorJobsDefault = true;
            public bool ShowDeletedJobsDefault = false;
        }

        [Serializable]
        public class DatevSettings
        {

            #region c'tor

            /// <summary>
            /// Only two members get non-default values here; this constructor runs before any
            /// object initialiser, so values a caller sets in an initialiser win.
            /// </summary>
            public DatevSettings()
            {
                UseDatevSmartcard              = true;
                Timeout                        = 600;
            }

            #endregion

            public bool LoadDatevAtStartup { get; set; }

            public bool UseSystemBrowser { get; set; }

            public bool UseDatevSmartcard { get; set; }

            public int Timeout { get; set; }

            public bool HideClientNames { get; set; }
            public int AuthenticationWarningTimeout { get; set; }
            public AuthenticationBrowser ApiAuthenticationBrowser { get; set; }
            public BrowserName ApiAuthenticationBrowserName { get; set; }
            public DatevAuthenticationMode AuthenticationMode { get; set; }

            /// <summary>
            /// Die Strukturen die beim Start (AutoFetch) geladen werden sollen. Auswahl über Checkboxen in den Einstellungen
            /// </summary>
            public List<DatevApiType> FetchStructuresAtStart { get; set; }

            public DatevEndPointMode DatevEndPointMode { get; set; }

            public bool EnableCertificateSelection { get; set; }

            public int SelectedCertificateIndex { get; set; }

        }

        /// <summary>
        /// Plain property bag; its string properties start null unless set, as the outer
        /// constructor does with empty strings.
        /// </summary>
        [Serializable]
        public class DatevProxy
        {
            public bool UseWebProxy { get; set; }
            public string ProxyAddress { get; set; }
            public string ProxyUsername { get; set; }
            public string ProxyPassword { get; set; }
            public bool BypassProxyOnLocal { get; set; }
        }

        /// <summary>
        /// Obsolete mail type made of public fields; TransferConfigSettings still fills one
        /// instance into EmailSettings.
        /// </summary>
        [Serializable]
        [Obsolete]
        public class Email
        {
            public string PlainContent;
            public string HTMLContent;
            public string Subject;
            public bool EnableSSL;
            public int Timeout;
        }
        #endregion
    }
}
