/*
 * A static set of one-shot upgrade steps that bring an existing installation up to date. Most
 * steps change a loaded Configuration object in place: they add hidden workflows, default profiles
 * and path entries, repair duplicate workflow ids and move old per-workflow settings into shared
 * profiles. Others act outside the object by writing registry policy values, saving XML config
 * files, deleting token files or running an uninstaller. The class keeps no state of its own. The
 * only shared piece is the private GetTransferConfig, which GetTransferConfigSettings and
 * UpdateTransferConfig both use, so a loaded transfer config can be edited and saved back through
 * the same file path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evdanor.Config.Interfaces;
using Evdanor.Config.Models;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Common.Transfer;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.Email;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Models.Profiles.Workflow;
using Evdanor.Models.Models.Profiles.Workflow.Input;
using Evdanor.Models.Models.Workflow;
using Environment = System.Environment;
using Path = System.IO.Path;
using File = System.IO.File;

namespace Evdanor.Config.Configuration
{
    public static class VersionUpdateHelper
    {
        /// <summary>
        /// Turns off the update check through the helper. Any exception is logged and swallowed, so
        /// a failure here never stops the caller's remaining upgrade steps.
        /// </summary>
        public static void DisableNetSetManUpdateCheck(ILogger logger)
        {
            try
            {
                INetSetManHelper netSetManHelper = new NetSetManHelper(logger);

                netSetManHelper.DisableUpdateCheck();
            }
            catch (Exception e)
            {
                logger.Exception(e, nameof(DisableNetSetManUpdateCheck));
            }
        }

        /// <summary>
        /// Does something only when the global train-data flag is on; when it is off, nothing is
        /// changed or reset. Only workflows whose target is the file system get the per-workflow
        /// flag. Missing Settings and KiSettings objects are created first so the final assignment
        /// cannot hit a null.
        /// </summary>
        public static void UpdateWorkflowsForKiTrainDataCollection(ILogger logger, Models.Configuration configuration)
        {
            if (configuration.Settings.KiSettings.EnableTrainDataCollection)
            {
                foreach (Workflow workflow in configuration.Workflows)
                {
                    if (workflow.Target == WorkflowTypes.Target.FileSystem)
                    {
                        if (workflow.Settings == null)
                        {
                            workflow.Settings = new WorkflowExtendedSettings();
                        }

                        if (workflow.Settings.KiSettings == null)
                        {
                            workflow.Settings.KiSettings = new WorkflowKiSettings();
                        }

                        workflow.Settings.KiSettings.EnableTrainDataCollection = true;
                    }
                }

                // These OCR values are global and are overwritten on every run while the flag is
                // on, whatever the user had set before.
                configuration.Settings.OcrSettings.OcrTimeout = 5000;
                configuration.Settings.OcrSettings.OcrTrainedData = OcrTrainedData.None;
            }
        }

        /// <summary>
        /// Idempotent: both the hidden workflow and the path entry are added only when none exists
        /// yet, so running it twice leaves one of each.
        /// </summary>
        public static void UpdatesForMyTaxes(ILogger logger, Models.Configuration configuration)
        {
            logger.Info(nameof(UpdatesForMyTaxes)+"()");

            // Count(...) < 1 is the same as "no workflow has this exact name"; the name comparison
            // is exact and case-sensitive.
            if (configuration.Workflows.Count(w => w.WorkflowName == "HIDDEN MYTAXES") < 1)
            {
                Workflow myTaxesWorkflow = DefaultConfig.GetHiddenWorkflowDatevMyTaxes();

                configuration.Workflows.Add(myTaxesWorkflow);
            }

            if (configuration.Settings.Paths.Count(p => p.Type == TargetType.DatevMyTaxes) < 1)
            {
                // The new path entry gets Id 0 and an empty Path, so the user still has to fill in
                // the actual location.
                configuration.Settings.Paths.Add(new MyTaxesSetting
                {
                    Id = 0,
                    Path = "",
                    Name = "Standard Meine Steuern",
                    Type = TargetType.DatevMyTaxes
                });
            }
        }

        /// <summary>
        /// Writes two auto-select certificate policy values, named "1" and "2", under a
        /// machine-wide browser policy key. Each write is tried and logged on its own, so the
        /// second value is still written when the first one fails.
        /// </summary>
        public static void DisableDatevCertificateSelectionInBrowser(ILogger logger, IRegistryHelper registryHelper)
        {
            logger.Info(nameof(DisableDatevCertificateSelectionInBrowser) + "()");
            
            string keyPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Policies\\Microsoft\\Edge\\AutoSelectCertificateForUrls";
            string valueName = "1";
            object valueData = "{\"pattern\":\"https://secure4.datev.de\",\"filter\":{\"ISSUER\":{\"O\": \"DATEV eG\"}}}";
            var success = registryHelper.TrySetRegistryKey(keyPath, valueName, valueData);
            logger.Result(success, $"TrySetRegistryKey( {valueName} )");

            valueName = "2";
            valueData = "{\"pattern\":\"https://secure18.datev.de\",\"filter\":{\"ISSUER\":{\"O\": \"DATEV eG\"}}}";
            success = registryHelper.TrySetRegistryKey(keyPath, valueName, valueData);
            logger.Result(success, $"TrySetRegistryKey( {valueName} )");
        }

        /// <summary>
        /// Replaces whatever time servers were configured with the default list, and creates
        /// DateTimeSettings first if it is missing.
        /// </summary>
        public static void SetDefaultNtpServer(ILogger logger, Models.Configuration configuration)
        {
            List<string> defaultTimeServers = new DefaultTimeServers(logger).GetDefaultNtpServers();
            
            if (configuration.Settings.DateTimeSettings == null)
                configuration.Settings.DateTimeSettings = new DateTimeSettings();

            // A fresh list is assigned rather than appended to, so earlier user entries are
            // dropped and running the step again does not create duplicates.
            configuration.Settings.DateTimeSettings.TimeServers = new List<TimeServer>();
            
            // Entries are numbered from 1 in list order. With three defaults they get 1, 2 and 3,
            // each enabled (true).
            int count = 1;
            foreach (string timeServer in defaultTimeServers)
            {
                configuration.Settings.DateTimeSettings.TimeServers.Add(new TimeServer(timeServer, true, count++));
            }
        }

        /// <summary>
        /// Repeats until no two workflows with different names share a WorkflowId. Workflows that
        /// share both id and name are not treated as duplicates.
        /// </summary>
        public static void FixWorkflowIds(ILogger logger, Models.Configuration configuration)
        {
            logger.Info(nameof(FixWorkflowIds) + "()");

            bool fixed_anything;
            // Each pass changes at most one id and then breaks out, because the inner Where query
            // enumerates the same collection that is being changed. Example: ids A=1, B=1, C=2.
            // The first pass finds A clashing with B and sets A to max(1,1,2)+1=3. The next pass
            // finds no clashes and the loop ends.
            do
            {
                fixed_anything = false;
            
                foreach (Workflow currentWorkflow in configuration.Workflows)
                {
                    IEnumerable<Workflow> anotherWorkflowsWithSameId = configuration.Workflows.Where(w => w.WorkflowId == currentWorkflow.WorkflowId && w.WorkflowName != currentWorkflow.WorkflowName);
                    if (anotherWorkflowsWithSameId.Any())
                    {
                        logger.Warn($"duplicate workflowId ({currentWorkflow.WorkflowId}) found {anotherWorkflowsWithSameId.Count()}x");
                        fixed_anything = true;
                        
                        // Max() only runs after a duplicate has been found, so the list is never
                        // empty at this point. Taking max+1 gives an id that no existing workflow
                        // uses.
                        int maxWorkflowId = configuration.Workflows.Select(w => w.WorkflowId).Max();
                        logger.Debug($"changing WorkflowId of Workflow '{currentWorkflow.WorkflowName}' from {currentWorkflow.WorkflowId} to {(maxWorkflowId)+1}");
                        currentWorkflow.WorkflowId = (maxWorkflowId)+1; // only change one id and start again (enumeration)
                        break;
                    }
                }
            } while (fixed_anything);
        }

        /// <summary>
        /// Returns null when the config cannot be built or loaded. Callers have to check for null
        /// before they use the result.
        /// </summary>
        public static TransferConfigSettings GetTransferConfigSettings(ILogger logger, IStoragePath storagePath)
        {
            try
            {
                // If GetTransferConfig returned null, calling Load on it throws a
                // NullReferenceException; the catch below logs it and returns null.
                return GetTransferConfig(logger, storagePath).Load();
            }
            catch (Exception e)
            {
                logger.Exception(e, nameof(GetTransferConfigSettings));
                return null;
            }
        }

        /// <summary>
        /// Writes the given settings to the same file that GetTransferConfigSettings reads, so the
        /// two can be used as a load, edit and save round trip. Failures are only logged and are
        /// not reported to the caller.
        /// </summary>
        public static void UpdateTransferConfig(ILogger logger, IStoragePath storagePath,
            TransferConfigSettings transferConfigSettings)
        {
            try
            {
                var configFile = GetTransferConfig(logger, storagePath);
                configFile.Save(transferConfigSettings);
            }
            catch (Exception e)
            {
                logger.Exception(e, nameof(UpdateTransferConfig));
            }
        }

        /// <summary>
        /// Builds the process utility and hands it to the uninstaller. Any exception from either is
        /// logged and not rethrown.
        /// </summary>
        public static void UninstallOldEvdanorMsi(ILogger logger)
        {
            logger.Info(nameof(UninstallOldEvdanorMsi) + "()");
            
            try
            {
                IProcessUtil2 processUtil = new ProcessUtil2(logger);
                IUninstallOldEvdanorMsi uninstallOldEvdanorMsi =
                    new UninstallOldEvdanorMsi(logger, processUtil);

                uninstallOldEvdanorMsi.Uninstall();
            }
            catch (Exception e)
            {
                logger.Exception(e, nameof(UninstallOldEvdanorMsi));
            }
        }

        /// <summary>
        /// Adds the hidden workflow only when no workflow has this exact name. The lookup is by
        /// name, not by id, so a renamed copy would not be detected.
        /// </summary>
        public static void AddDatevDmsApiHiddenWorkflow(ILogger logger, Models.Configuration configuration)
        {
            logger.Info(nameof(AddDatevDmsApiHiddenWorkflow) + "()");
            
            Workflow datevDmsApiHiddenWorkflow = configuration.Workflows.FirstOrDefault(w => w.WorkflowName == "HIDDEN DATEV DMS API");
            if (datevDmsApiHiddenWorkflow == null)
            {
                datevDmsApiHiddenWorkflow = DefaultConfig.GetHiddenWorkflowDatevDmsApi();
                configuration.Workflows.Add(datevDmsApiHiddenWorkflow);
            }
        }
        
        /// <summary>
        /// Works the same way as the other hidden-workflow steps: the default is added only when
        /// the exact name is absent, which makes repeated runs harmless.
        /// </summary>
        public static void AddAgendaHiddenWorkflow(ILogger logger, Models.Configuration configuration)
        {
            logger.Info(nameof(AddAgendaHiddenWorkflow) + "()");
            
            Workflow agendaHiddenWorkflow = configuration.Workflows.FirstOrDefault(w => w.WorkflowName == "HIDDEN AGENDA");
            if (agendaHiddenWorkflow == null)
            {
                agendaHiddenWorkflow = DefaultConfig.GetDefaultAgendaWorkflow();
                configuration.Workflows.Add(agendaHiddenWorkflow);
            }
        }
        
        /// <summary>
        /// Adds the default workflow for this name when it is missing. An existing workflow is left
        /// untouched, even if its contents differ from the current default.
        /// </summary>
        public static void AddBelegeboxHiddenWorkflow(ILogger logger, Models.Configuration configuration)
        {
            logger.Info(nameof(AddBelegeboxHiddenWorkflow) + "()");
            
            Workflow belegeboxHiddenWorkflow = configuration.Workflows.FirstOrDefault(w => w.WorkflowName == "HIDDEN BELEGEBOX");
            if (belegeboxHiddenWorkflow == null)
            {
                belegeboxHiddenWorkflow = DefaultConfig.GetDefaultBelegeboxWorkflow();
                configuration.Workflows.Add(belegeboxHiddenWorkflow);
            }
        }

        /// <summary>
        /// Only settings whose Type is Email and that are really EmailSetting instances are
        /// changed. The server must match the host string exactly, because the comparison is
        /// case-sensitive with no trimming.
        /// </summary>
        public static void SetStartTlsForSmtpOffice365Server(ILogger logger, Models.Configuration configuration)
        {
            foreach (TargetPath p in configuration.Settings.Paths.Where(p => p.Type == TargetType.Email))
            {
                if (p is EmailSetting email && email.Server == "smtp.office365.com")
                    email.SslOption = SslOption.StartTls;
            }
        }

        /// <summary>
        /// Removes the two token files if they are present. The Exists check avoids looking for a
        /// file that is not there.
        /// </summary>
        public static void DeleteTransferTokens(ILogger logger, IStoragePath storagePath)
        {
            var path = storagePath.GetEvdanorTransferTokenPath(false);
            var file = Path.Combine(path, "DatevMyTaxes.token");
            if (File.Exists(file)) File.Delete(file);
            file = Path.Combine(path, "DatevUo.token");
            if (File.Exists(file)) File.Delete(file);
        }

        /// <summary>
        /// When all three profile lists already have entries nothing is done. Otherwise only the
        /// empty lists are filled, so existing user profiles are never replaced.
        /// </summary>
        public static void CreateWorkflowProfiles(ILogger logger, Models.Configuration configuration)
        {
            if (configuration.WorkflowProfiles.InputProfiles.Any() &&
               configuration.WorkflowProfiles.ProcessingProfiles.Any() &&
               configuration.WorkflowProfiles.OutputProfiles.Any())
                return;

            if (!configuration.WorkflowProfiles.InputProfiles.Any())
            {
                // Two input profiles with ids 0 and 1 are created; they differ only in AutoDeskew.
                var inputProfile = new TwainInputProfile(0, "default 0", "") { AutoDeskew = false, AutoRotate = false };
                configuration.WorkflowProfiles.InputProfiles.Add(inputProfile);
                var inputProfile2 = new TwainInputProfile(1, "default 1", "") { AutoDeskew = true, AutoRotate = false };
                configuration.WorkflowProfiles.InputProfiles.Add(inputProfile2);
            }

            if (!configuration.WorkflowProfiles.ProcessingProfiles.Any())
            {
                // Both default processing profiles have AlignText and Deskew off, so they differ
                // only in id and name.
                var processingProfile = new ProcessingProfile(0, "default 0", "") { AlignText = false, Deskew = false };
                configuration.WorkflowProfiles.ProcessingProfiles.Add(processingProfile);
                var processingProfile2 = new ProcessingProfile(1, "default 1", "") { AlignText = false, Deskew = false };
                configuration.WorkflowProfiles.ProcessingProfiles.Add(processingProfile2);
            }

            if (!configuration.WorkflowProfiles.OutputProfiles.Any())
            {
                var outputProfile = new OutputProfile(0, "default 0", "");
                configuration.WorkflowProfiles.OutputProfiles.Add(outputProfile);
            }
        }

        /// <summary>
        /// Builds the complete set of e-mail text templates and saves them as mail-texte.xml in the
        /// e-mail config folder. The {n} placeholders are left as they are for later formatting.
        /// </summary>
        public static void CreateMailTexteConfig(ILogger logger)
        {
            EmailTextSettings emailTextConfig = new EmailTextSettings()
            {
                TestMailEmailContent =
                {
                    Subject = "evdanor. {0} | Testmail",
                    Anrede = "",
                    Text = "Dies ist eine Testmail.",
                    Subtext = "",
                    Gruss = "",
                    Mfg = "",
                    htmlBody = ""
                },
                TransferVolumenKritischEmailContent =
                {
                    Subject = "evdanor. {0} | Ihr Transfer-Volumen",
                    Anrede = "Sehr geehrte Damen und Herren,",
                    Gruss = "Ihr evdanor.Team",
                    Text = "wir möchten Sie freundlich darauf hinweisen, dass ihr Transfer-Volumen an der kritischen Grenze angelangt ist.",
                    Mfg = "Mit freundlichen Gr&uuml;&szlig;e",
                    htmlBody =
                        "<p style='margin: 0 0 16px;'>{0}</p><p style='margin: 0 0 16px;'>{1}</p><p class='callout'><a href='https://shop.example'>evdanor.shop</a></p><p style='margin: 0 0 16px;'>{2}<br>{3}</p>",
                    Subtext = ""
                },
                TransferJobDataEmailContent =
                {
                    Subject = "evdanor. {0} | Ihre Dokumente",
                    Anrede = "Sehr geehrter evdanor. Kunde,",
                    Gruss = "Ihr evdanor.-Team",
                    Text = "anbei erhalten Sie Ihre gescannten Unterlagen",
                    Subtext = "Bei Rückfragen stehen wir Ihnen selbstverständlich gerne zur Verfügung.",
                    Mfg = "Freundliche Gr&uuml;&szlig;e",
                    htmlBody = "<p style='margin: 0 0 16px;'>{0}</p><p style='margin: 0 0 16px;'>{1}</p><p style='margin: 0 0 16px;'>{2}</p><p style='margin: 0 0 16px;'>{3}</p><p style='margin: 0 0 16px;'>{4}</p>"
                },
                EvdanorPinGenerationEmailContent =
                {
                    Subject = "evdanor. {0} | Ihre Anmelde-PIN",
                    Anrede = "Guten Tag Frau/Herr {0},",
                    Gruss = "Ihr evdanor.-Team",
                    Text = "in dieser E-Mail finden Sie Ihre Zugangsdaten für die PIN-Anmeldung zur evdanor.",
                    Subtext = "Benutzername: {0} \n PIN: {1}",
                    Mfg = "Mit freundlichen Gr&uuml;&szlig;en,\n",
                    htmlBody = "<p style='margin: 0 0 16px;'>{0}</p><p style='margin: 0 0 16px;'>{1}</p><p style='margin: 0 0 16px;'>{2}</p><p style='margin: 0 0 16px;'>{3}</p><p style='margin: 0 0 16px;'>{4}</p>"
                },
                EvdanorPinGenerationAdminEmailContent =
                {
                    Subject = "evdanor. {0} | generierte Anmelde-PINs",
                    Anrede = "Guten Tag Frau/Herr {0},",
                    Gruss = "Ihr evdanor.-Team",
                    Text = "in dieser E-Mail finden Sie die Zugangsdaten aller Nutzer, die soeben für die PIN-Anmeldung bei der evdanor. generiert wurden.",
                    Subtext = "Benutzername: {0} | PIN: {1}",
                    Mfg = "Mit freundlichen Gr&uuml;&szlig;en,\n",
                    htmlBody = "<p style='margin: 0 0 16px;'>{1}</p><p style='margin: 0 0 16px;'>{2}</p><p style='margin: 0 0 16px;'>{3}</p><p style='margin: 0 0 16px;'>{4}</p><p style='margin: 0 0 16px;'>{5}</p>"
                }
            };
            
            // The path comes from the StoragePath singleton and not from an injected IStoragePath,
            // unlike the other file-based steps in this class.
            var configFile = new ConfigFile<EmailTextSettings>(logger, Path.Combine(StoragePath.GetInstance().GetEvdanorEmailConfigPath(), "mail-texte.xml"));
            configFile.Save(emailTextConfig);
        }

        /// <summary>
        /// Moves each workflow's own Twain and processing settings into shared profiles and points
        /// the workflow at them by id. Workflows with the same flag values end up sharing one
        /// generated profile.
        /// </summary>
        public static void MigrateWorkflowExtendedSettings(ILogger logger, Models.Configuration configuration)
        {
            foreach (Workflow workflow in configuration.Workflows)
            {
                if (workflow.Settings.TwainSettings != null)
                {
                    var tip = new TwainInputProfile(configuration.WorkflowProfiles.InputProfiles.Count + 1, $"AutoGeneratedTwainInputProfile{configuration.WorkflowProfiles.InputProfiles.Count + 1}", "created by VersionUpdateHelper for v4.11.0.0 to migrate TwainSettings");
                    tip.AutoDeskew = workflow.Settings.TwainSettings.AutoDeskew;
                    tip.AutoRotate = workflow.Settings.TwainSettings.AutoRotate;
                    
                    // The match is on the fixed description plus both flags. If an earlier
                    // workflow already produced a generated profile with the same AutoDeskew and
                    // AutoRotate, that profile is reused and the candidate is thrown away.
                    if (!configuration.WorkflowProfiles.InputProfiles.Exists(x => x.Description == tip.Description && ((TwainInputProfile)x).AutoDeskew == tip.AutoDeskew && ((TwainInputProfile)x).AutoRotate == tip.AutoRotate))
                    {
                        configuration.WorkflowProfiles.InputProfiles.Add(tip);
                    }
                    else
                    {
                        InputProfile input = configuration.WorkflowProfiles.InputProfiles.FirstOrDefault(x => x.Description == tip.Description && ((TwainInputProfile)x).AutoDeskew == tip.AutoDeskew && ((TwainInputProfile)x).AutoRotate == tip.AutoRotate);
                        // The pattern match keeps tip unchanged if the found profile is not a
                        // TwainInputProfile.
                        if (input is TwainInputProfile inputTip)
                            tip = inputTip;
                    }
                    
                    // Whether the profile was newly added or reused, the workflow now refers to it
                    // by id.
                    workflow.InputProfile = tip.Id;
                }

                if (workflow.Settings.ProcessingSettings != null)
                {
                    var pp = new ProcessingProfile(configuration.WorkflowProfiles.ProcessingProfiles.Count + 1, $"AutoGeneratedProfile{configuration.WorkflowProfiles.ProcessingProfiles.Count + 1}", "created by VersionUpdateHelper for v4.11.0.0 to migrate ProcessingSettings");
                    pp.AlignText = workflow.Settings.ProcessingSettings.AlignText;
                    pp.Deskew = workflow.Settings.ProcessingSettings.Deskew;
                    
                    if (!configuration.WorkflowProfiles.ProcessingProfiles.Exists(x => x.Description == pp.Description && x.AlignText == pp.AlignText && x.Deskew == pp.Deskew))
                    {
                        configuration.WorkflowProfiles.ProcessingProfiles.Add(pp);
                    }
                    else
                    {
                        ProcessingProfile processing = configuration.WorkflowProfiles.ProcessingProfiles.FirstOrDefault(x => x.Description == pp.Description && x.AlignText == pp.AlignText && x.Deskew == pp.Deskew);
                        if (processing is not null)
                            pp = processing;
                    }
                    
                    workflow.ProcessingProfile = pp.Id;
                }
            }
        }

        /// <summary>
        /// Deletes three token files, one more than DeleteTransferTokens. Each deletion has its own
        /// try, so a locked or protected file is logged and the remaining files are still
        /// processed.
        /// </summary>
        public static void DeleteDatevTransferTokens(ILogger logger, IStoragePath storagePath)
        {
            try
            {
                var path = storagePath.GetEvdanorTransferTokenPath(false);
                var files = new []
                {
                    Path.Combine(path, "DatevMyTaxes.token"),
                    Path.Combine(path, "DatevUo.token"),
                    Path.Combine(path, "Personnel.token")
                };
                foreach (var file in files)
                {
                    try
                    {
                        if (File.Exists(file)) File.Delete(file);
                    } catch (Exception e)
                    {
                        logger.Exception(e, nameof(DeleteDatevTransferTokens));
                    }
                }
            }
            catch (Exception e)
            {
                logger.Exception(e, nameof(DeleteDatevTransferTokens));
            }
        }

        /// <summary>
        /// Returns a ConfigFile bound to the transfer config XML in the transfer config folder, or
        /// null if resolving the path or building the object throws. Both public callers rely on
        /// their own catch blocks to handle that null.
        /// </summary>
        private static IConfigFile<TransferConfigSettings> GetTransferConfig(ILogger logger, IStoragePath storagePath)
        {
            try
            {
                string transferConfigPath = Path.Combine(storagePath.GetEvdanorTransferConfigPath(),
                    "evdanor.transfer_config.xml");

                return new ConfigFile<TransferConfigSettings>(logger, transferConfigPath);
            }
            catch (Exception e)
            {
                logger.Exception(e, nameof(GetTransferConfig));
            }

            return null;
        }
    }
}
