/*
 * Builds a complete in-memory configuration filled with fixed values: workflows, two users and the
 * global settings. CreateDefaultConfig is the only method that puts everything together. It calls
 * the workflow, user and settings builders, creates a version-tagged root object with empty
 * collections, fills those collections in a fixed order and then attaches the settings. Every
 * builder returns newly constructed objects and the class keeps no state, so the order of calls
 * only decides the order of items inside each collection. Workflows name their filename pattern as
 * text, and the settings builder supplies a pattern with that name.
 */
using Evdanor.Config.Models;
using Evdanor.Config.Models.Enums;
using Evdanor.Models.Common.User;
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Common.Transfer;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.Email;
using Evdanor.Models.Models.FileName;
using Evdanor.Models.Models.Profiles.Workflow;
using Evdanor.Models.Models.Settings.Evdanor;
using Evdanor.Models.Models.Workflow;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Evdanor.Config.Models;
using Evdanor.Config.Models.Enums;
using Evdanor.Helper.Helpers;
using Evdanor.Models.Common.User;
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Common.Transfer;
using Evdanor.Models.Models.Profiles.Workflow;
using Evdanor.Models.Models.Settings.Evdanor;
using Evdanor.Models.Models.Workflow;
using ConfigurationV2 = Evdanor.Config.Models.Configuration;

namespace Evdanor.Config.Configuration
{
    /// <summary>
    /// Has no fields, so instances carry no state. The user, admin and settings builders and
    /// CreateDefaultConfig are instance methods, so they need an instance. The workflow builders
    /// are static, and several of them are public, so callers can get a single workflow without
    /// building a whole configuration.
    /// </summary>
    public class DefaultConfig
    {
        /// <summary>
        /// Creates a default version of the xml with all needed entries
        /// This causes the client and evdanor-app to not start up, when there is a problem opening this config.
        /// Therefore, a default config is created.
        /// </summary>
        /// <returns></returns>
        public ConfigurationV2 CreateDefaultConfig()
        {
            // The workflow list comes back with eleven entries in a fixed order, and the loop
            // below keeps that order in the Workflows collection. The collection therefore starts
            // with the four default workflows, followed by six hidden ones and then the agenda
            // entry.
            var defaultWorkflows = GetDefaultWorkflows();

            // The plain user is built and added before the admin, so the Users collection holds
            // the plain user first and the admin second.
            var defaultUser = GetDefaultUser();
            // The admin gets int.MaxValue as both Id and OrderId. Under an ascending order on
            // either field it ranks after every other user.
            var defaultAdmin = GetDefaultAdmin();

            // Settings are built here but attached only after the collections are filled. In the
            // root built next, ConfigVersion is produced by CommonHelper.GetDescription from the
            // V2000 enum member rather than written as a literal. ExpirationDate is stored as
            // DateTime.Ticks, a long count of 100-nanosecond intervals, so readers must rebuild it
            // with new DateTime(ticks). The Scanner gets empty text fields, a zero counter and a
            // new ScannerFeature. Workflows and Users start as empty collections, and
            // WorkflowProfiles starts as a new default object.
            var defaultSettings = GetDefaultSettings();

            //Creating a fundamental version prototype for the configXml (Needed for config parsing)
            var defaultConfig = new ConfigurationV2
            {
                ConfigVersion = CommonHelper.GetDescription(ConfigVersion.V2000),
                Scanner = new Scanner { Name = string.Empty, Serial = string.Empty, Counter = 0, Features = new ScannerFeature() },
                SerialNo = string.Empty,
                ActivationKey = string.Empty,
                FeatureId = 0,
                ExpirationDate = new DateTime(2099, 12, 31, 23, 59, 59).Ticks,
                Workflows = new ObservableCollection<Workflow>(),
                WorkflowProfiles = new WorkflowProfiles(),
                Users = new ObservableCollection<User>()
            };            

            // This runs after the object initializer, which set FeatureId to 0, so the returned
            // configuration carries FeatureId 1.
            defaultConfig.FeatureId = 1; 

            // Workflows was created empty in the initializer, so each workflow is added one at a
            // time. ObservableCollection raises one change notification per Add and keeps the
            // list's order.
            foreach (var workflow in defaultWorkflows)
            {
                defaultConfig.Workflows.Add(workflow);
            }

            // Both users use PASSIVE transfer mode. They differ in IsAdmin, names, e-mail, Id,
            // OrderId and the paths of their targets.
            defaultConfig.Users.Add(defaultUser);
            defaultConfig.Users.Add(defaultAdmin);

            // The settings are attached last. They contain the "Standard" filename pattern, which
            // every workflow built here names in FilenamePatternName, so the workflow value and
            // the pattern's Name must change together.
            defaultConfig.Settings = defaultSettings;

            // Each call builds a new object graph, and no mutable object is shared between calls.
            // A caller may therefore edit or save the result without changing what the next call
            // returns.
            return defaultConfig;
        }

        /// <summary>
        /// Returns a list with Default Workflows
        /// </summary>
        /// <returns></returns>
        private static List<Workflow> GetDefaultWorkflows()
        {
            // Fills the list in a fixed order for eleven entries. Target values repeat: the UO
            // target appears in three entries, and the DMS and MyTaxes targets in two each. A
            // lookup by Target alone can therefore match several workflows, and WorkflowName is
            // the field that tells them apart.
            var defaultWorkflows = new List<Workflow>();
            // Comes first in the list but is hidden (IsVisible false). Its scan settings differ
            // from the other UO entries: colour mode Color, 600 resolution, page separation off,
            // Length5588 and background bleeding off.
            var defaultUOHQ = GetDefaultWorkflowUoHq();
            defaultWorkflows.Add(defaultUOHQ);
            // Visible UO workflow. It shares WorkflowId 1 with the MyTaxes default, and their
            // OrderId values, 1 and 3, differ.
            var defaultUOWorkflow = GetDefaultWorkflowDatevUo();
            defaultWorkflows.Add(defaultUOWorkflow);
            // Visible DMS workflow with WorkflowId 2 and OrderId 2. Together with the UO and
            // MyTaxes defaults it is one of the three entries whose IsVisible is true.
            var defaultDMS = GetDefaultWorkflowDms();
            defaultWorkflows.Add(defaultDMS);
            // The last visible default. With OrderId 3 it follows UO (1) and DMS (2) when sorted
            // ascending by OrderId.
            var defaultMyTaxes = GetDefaultWorkflowDatevMyTaxes();
            defaultWorkflows.Add(defaultMyTaxes);
            
            // From here on every entry is hidden, with WorkflowId 0 and OrderId 0. The UO HQ entry
            // has the same values, so eight of the eleven entries share Id 0 and OrderId 0.
            var hiddenUoFolder = GetHiddenWorkflowDatevUo();
            defaultWorkflows.Add(hiddenUoFolder);
            // The hidden DMS entry uses JoinedPdf output, like the visible DMS default, but keeps
            // the baseline text settings that the visible one changes.
            var hiddenDms = GetHiddenWorkflowDms();
            defaultWorkflows.Add(hiddenDms);
            // Mail and folder, like both DMS entries, use JoinedPdf output. The UO, MyTaxes, DMS
            // API and agenda entries use SplitPdf.
            var hiddenMail = GetHiddenWorkflowMail();
            defaultWorkflows.Add(hiddenMail);
            // Hidden folder workflow. GetDefaultSettings adds a FolderSetting of the matching
            // type, and each user gets a Folder target path.
            var hiddenFolder = GetHiddenWorkflowFolder();
            defaultWorkflows.Add(hiddenFolder);
            // Hidden MyTaxes entry. It matches the visible MyTaxes default except for name,
            // WorkflowId, OrderId and visibility.
            var hiddenMyTaxes = GetHiddenWorkflowDatevMyTaxes();
            defaultWorkflows.Add(hiddenMyTaxes);
            // The DMS API entry uses a Target value of its own, separate from the DMS target of
            // the two DMS entries, and outputs SplitPdf.
            var hiddenDmsApi = GetHiddenWorkflowDatevDmsApi();
            defaultWorkflows.Add(hiddenDmsApi);

            // The agenda workflow goes last, after all hidden entries, so it is the eleventh item.
            var defaultAgenda = GetDefaultAgendaWorkflow();
            defaultWorkflows.Add(defaultAgenda);
            return defaultWorkflows;
        }
        /// <summary>
        /// Hidden Workflow Datev MyTaxes - With default settings
        /// </summary>
        /// <returns></returns>
        public static Workflow GetHiddenWorkflowDatevMyTaxes()
        {
            // Returns a new hidden workflow for the MyTaxes target. It uses the baseline shared by
            // most builders here: colour detection on with BlackWhite mode, 300 resolution, page
            // separation by count, Length1000, gamma 1.0, contrast and brightness 0,
            // TwainThreshold 127, searchable PDF off and the "Standard" filename pattern. Each
            // builder repeats these values in its own initializer, so changing the baseline means
            // editing every builder separately.
            return new Workflow
            {
                WorkflowName = "HIDDEN MYTAXES",
                WorkflowId = 0,
                Target = WorkflowTypes.Target.DatevMyTaxes,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.SplitPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = false,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 0,
                FilenamePatternName = "Standard",
            };
        }

        /// <summary>
        /// Get Default Agenda Workflow 
        /// </summary>
        /// <returns></returns>
        public static Workflow GetDefaultAgendaWorkflow()
        {
            // Hidden workflow for the Agenda target with the SplitPdf baseline. It is public and
            // static, so it can be called without a DefaultConfig instance. Each call returns a
            // new object that the caller may change without affecting other callers.
            return new Workflow
            {
                WorkflowName = "HIDDEN AGENDA",
                WorkflowId = 0,
                Target = WorkflowTypes.Target.Agenda,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.SplitPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = false,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 0,
                FilenamePatternName = "Standard",
            };
        }

        /// <summary>
        /// Default Belegebox Workflow
        /// </summary>
        /// <returns></returns>
        public static Workflow GetDefaultBelegeboxWorkflow()
        {
            // Uses the same Agenda target and exactly the same settings as
            // GetDefaultAgendaWorkflow, differing only in WorkflowName. Code that picks a workflow
            // by Target or by settings cannot tell the two apart; only the name distinguishes
            // them.
            return new Workflow
            {
                WorkflowName = "HIDDEN BELEGEBOX",
                WorkflowId = 0,
                Target = WorkflowTypes.Target.Agenda,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.SplitPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = false,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 0,
                FilenamePatternName = "Standard",
            };
        }

        /// <summary>
        /// Hidden Datev DMS API Workflow - no path, no visibility - DMS API Interface Option
        /// </summary>
        /// <returns></returns>
        public static Workflow GetHiddenWorkflowDatevDmsApi()
        {
            // Hidden workflow for the DMS API target with the SplitPdf baseline. Like every
            // Workflow built here, it sets no path. In this file, locations live only in the
            // settings' Paths and in each user's TargetPaths.
            return new Workflow
            {
                WorkflowName = "HIDDEN DATEV DMS API",
                WorkflowId = 0,
                Target = WorkflowTypes.Target.DatevDmsApi,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.SplitPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = false,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 0,
                FilenamePatternName = "Standard",
            };
        }

        /// <summary>
        /// Hidden Workflow Folder - no visibility in client
        /// </summary>
        /// <returns></returns>
        private static Workflow GetHiddenWorkflowFolder()
        {
            // Builds the hidden folder workflow for the Folder target with JoinedPdf output. The
            // other values are the baseline, with WorkflowId and OrderId 0 and IsVisible false.
            return new Workflow
            {
                WorkflowName = "HIDDEN FOLDER",
                WorkflowId = 0,
                Target = WorkflowTypes.Target.Folder,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.JoinedPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = false,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 0,
                FilenamePatternName = "Standard",
            };
        }
        /// <summary>
        /// Hidden Workflow Mail - no visibility in client
        /// </summary>
        /// <returns></returns>
        private static Workflow GetHiddenWorkflowMail()
        {
            // Builds the hidden mail workflow for the Email target with JoinedPdf output. It pairs
            // by target type with the EmailSetting in GetDefaultSettings and with each user's
            // e-mail target path.
            return new Workflow
            {
                WorkflowName = "HIDDEN MAIL",
                WorkflowId = 0,
                Target = WorkflowTypes.Target.Email,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.JoinedPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = false,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 0,
                FilenamePatternName = "Standard",
            };
        }
        /// <summary>
        /// Hidden Workflow DMS - no visibility in client
        /// </summary>
        /// <returns></returns>
        private static Workflow GetHiddenWorkflowDms()
        {
            // Shares the Target and JoinedPdf output with the visible DMS default. Unlike it, this
            // entry keeps TextAlignment enabled and TextEnhancement2 disabled, the baseline
            // values.
            return new Workflow
            {
                WorkflowName = "HIDDEN DMS",
                WorkflowId = 0,
                Target = WorkflowTypes.Target.DatevDms,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.JoinedPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = false,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 0,
                FilenamePatternName = "Standard",
            };
        }
        /// <summary>
        /// Hidden Workflow UO - no visibility in client
        /// </summary>
        /// <returns></returns>
        private static Workflow GetHiddenWorkflowDatevUo()
        {
            // Hidden twin of the visible UO default, with the same scan settings but WorkflowId 0,
            // OrderId 0 and IsVisible false. The two are separate objects, so an edit to one does
            // not reach the other.
            return new Workflow
            {
                WorkflowName = "HIDDEN UO",
                WorkflowId = 0,
                Target = WorkflowTypes.Target.DatevUo,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.SplitPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = false,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 0,
                FilenamePatternName = "Standard",
            };
        }
        /// <summary>
        /// Default Workflow Datev MyTaxes
        /// </summary>
        /// <returns></returns>
        private static Workflow GetDefaultWorkflowDatevMyTaxes()
        {
            // One of three visible workflows. It has OrderId 3 and WorkflowId 1, the same
            // WorkflowId as the UO default. Its scan settings are the baseline with SplitPdf
            // output.
            return new Workflow
            {
                WorkflowName = "Meine Steuern Online",
                WorkflowId = 1,
                Target = WorkflowTypes.Target.DatevMyTaxes,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.SplitPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = true,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 3,
                FilenamePatternName = "Standard",
            };
        }
        /// <summary>
        /// Default Workflow DMS
        /// </summary>
        /// <returns></returns>
        private static Workflow GetDefaultWorkflowDms()
        {
            // Visible DMS workflow with WorkflowId 2 and OrderId 2. It is the only builder here
            // that disables TextAlignment and enables TextEnhancement2, and it uses JoinedPdf
            // rather than SplitPdf.
            return new Workflow
            {
                WorkflowName = "DATEV DMS",
                WorkflowId = 2,
                Target = WorkflowTypes.Target.DatevDms,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.JoinedPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Disabled,
                IsVisible = true,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Enabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 2,
                FilenamePatternName = "Standard",
            };
        }
        /// <summary>
        /// Default Workflow UO
        /// </summary>
        /// <returns></returns>
        private static Workflow GetDefaultWorkflowDatevUo()
        {
            // Visible UO workflow with OrderId 1, the lowest among the visible entries. It is
            // identical in scan settings to the hidden UO entry, and each builder writes its own
            // copy of these values.
            return new Workflow
            {
                WorkflowName = "Unternehmen Online",
                WorkflowId = 1,
                Target = WorkflowTypes.Target.DatevUo,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.BlackWhite,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.SplitPdf,
                PageSeparation = WorkflowTypes.PageSeparation.ByCount,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution300,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = true,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length1000,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Enabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 1,
                FilenamePatternName = "Standard",
            };
        }
        /// <summary>
        /// Default Workflow UO HQ
        /// </summary>
        /// <returns></returns>
        private static Workflow GetDefaultWorkflowUoHq()
        {
            // Hidden, although it is placed among the defaults and named as one. It is the only
            // builder with colour mode Color, Resolution600, PageSeparation Disabled,
            // DocumentLength Length5588 and BackgroundBleeding Disabled. It shares Id 0 and
            // OrderId 0 with the hidden entries.
            return new Workflow
            {
                WorkflowName = "Default UO HQ",
                WorkflowId = 0,
                Target = WorkflowTypes.Target.DatevUo,
                ColorDetection = WorkflowTypes.ColorDetection.Enabled,
                ColorMode = WorkflowTypes.ColorMode.Color,
                Deskewing = WorkflowTypes.Deskewing.Enabled,
                EmptyPageRemover = WorkflowTypes.EmptyPageRemover.Enabled,
                EmptyPageRemoverTwain = WorkflowTypes.EmptyPageRemoverTwain.Disabled,
                FinishMode = WorkflowTypes.FinishMode.Disabled,
                Imprinter = WorkflowTypes.Imprinter.Disabled,
                NoiseRemover = WorkflowTypes.NoiseRemover.Enabled,
                OutputType = WorkflowTypes.OutputType.SplitPdf,
                PageSeparation = WorkflowTypes.PageSeparation.Disabled,
                PunchHoleCorrection = WorkflowTypes.PunchHoleCorrection.Enabled,
                ScanResolution = WorkflowTypes.ScanResolution.Resolution600,
                TextAlignment = WorkflowTypes.TextAlignment.Enabled,
                IsVisible = false,
                SpeedMode = WorkflowTypes.SpeedMode.Enabled,
                TextEnhancement2 = WorkflowTypes.TextEnhancement2.Disabled,
                UltraSonic = WorkflowTypes.UltraSonic.Enabled,
                AutoContinue = WorkflowTypes.AutoContinue.Disabled,
                BarcodeRecognition = WorkflowTypes.BarcodeRecognition.Enabled,
                FinancialStatement = WorkflowTypes.FinancialStatement.Disabled,
                CropBorders = WorkflowTypes.CropBorders.Disabled,
                UoSinglePagesZip = WorkflowTypes.UoSinglePagesZip.Disabled,
                DocumentLength = WorkflowTypes.DocumentLength.Length5588,
                BackgroundBleeding = WorkflowTypes.BackgroundBleeding.Disabled,
                Gamma = 1.0f,
                Contrast = 0,
                Brightness = 0,
                TwainThreshold = 127,
                SearchablePdf = WorkflowTypes.SearchablePdf.Disabled,
                OrderId = 0,
                FilenamePatternName = "Standard",
            };
        }

        /// <summary>
        /// Returns a UserLogin with default login values.
        /// </summary>
        /// <returns></returns>
        private User GetDefaultUser()
        {
            // Builds the non-admin sample user with Id 0 and OrderId 0. AdminPassword is set from
            // Cryptor.EncryptMessage at call time, so the field holds that method's output rather
            // than the argument text. Unlike the admin, no Smb value is set.
            return new User
            {
                IsAdmin = false,
                Username = "Beispielnutzer",
                Id = 0,
                ShortHand = "po_def",
                Ftp = "beispielnutzer",
                TransferMode = FileTransferMode.PASSIVE,
                Pin = "",
                Chip = "",
                Email = "default@example-mail.com",
                AdminPassword = Cryptor.EncryptMessage("", "<ENCRYPTION_KEY>"),
                OrderId = 0,
                TargetPaths = new ObservableCollection<UserPath>
                {
                    new()
                    {
                        // Five target paths with Ids 0 to 4, one per TargetOutputType: UO, SMB,
                        // FTP, folder and e-mail. The UO entry carries a ClientNumber instead of a
                        // Path, the other four carry a Path, and every entry has TargetId 0.
                        Id = 0,
                        ClientNumber = "0",
                        Name = "UO Ziel",
                        TargetType = TargetOutputType.DatevUo,
                        TargetId = 0
                    },
                    new()
                    {
                        Id = 1,
                        Path = "beispielnutzer",
                        Name = "SMB Ziel",
                        TargetType = TargetOutputType.Smb,
                        TargetId = 0
                    },
                    new()
                    {
                        Id = 2,
                        Path = "beispielnutzer",
                        Name = "FTP Ziel",
                        TargetType = TargetOutputType.Ftp,
                        TargetId = 0
                    },
                    new()
                    {
                        Id = 3,
                        Path = "beispielnutzer",
                        Name = "Ordner Ziel",
                        TargetType = TargetOutputType.Folder,
                        TargetId = 0
                    },
                    new()
                    {
                        Id = 4,
                        Path = "beispielnutzer@mail-server.com",
                        Name = "E-Mail Ziel",
                        TargetType = TargetOutputType.Email,
                        TargetId = 0
                    },
                },
            };
        }

        /// <summary>
        /// UserLogin with default admin credentials
        /// </summary>
        /// <returns></returns>
        private User GetDefaultAdmin()
        { 
            // Builds the admin user with IsAdmin true and Id and OrderId both int.MaxValue, the
            // largest int, so no other user can hold a larger value in either field. Adding to
            // these values overflows, wrapping to int.MinValue in an unchecked context. Smb and
            // Ftp both carry the admin's name, and AdminPassword is again the output of
            // Cryptor.EncryptMessage.
            return new User
            {
                IsAdmin = true,
                Username = "Administrator",
                Id = int.MaxValue,
                ShortHand = "po_ad",
                Smb = "admin",
                Ftp = "admin",
                TransferMode = FileTransferMode.PASSIVE,
                Pin = "",
                Chip = "",
                Email = "admin@example-mail.com",
                AdminPassword = Cryptor.EncryptMessage("<ADMIN_PASSWORD>", "<ENCRYPTION_KEY>"),                
                OrderId = int.MaxValue,
                TargetPaths = new ObservableCollection<UserPath>
                {
                    new()
                    {
                        // Same five target types and Ids 0 to 4 as the plain user's list. The Path
                        // values use the admin name, and the UO entry again uses a ClientNumber in
                        // place of a Path.
                        Id = 0,
                        ClientNumber = "0",
                        Name = "UO Ziel",
                        TargetType = TargetOutputType.DatevUo,
                        TargetId = 0
                    },
                    new()
                    {
                        Id = 1,
                        Path = "admin",
                        Name = "SMB Ziel",
                        TargetType = TargetOutputType.Smb,
                        TargetId = 0
                    },
                    new()
                    {
                        Id = 2,
                        Path = "admin",
                        Name = "FTP Ziel",
                        TargetType = TargetOutputType.Ftp,
                        TargetId = 0
                    },
                    new()
                    {
                        Id = 3,
                        Path = "admin",
                        Name = "Ordner Ziel",
                        TargetType = TargetOutputType.Folder,
                        TargetId = 0
                    },
                    new()
                    {
                        Id = 4,
                        Path = "admin@mail-server.com",
                        Name = "E-Mail Ziel",
                        TargetType = TargetOutputType.Email,
                        TargetId = 0
                    },
                }
            };
        }

        /// <summary>
        /// Returns a evdanor configuration with default settings.
        /// </summary>
        /// <returns></returns>
        private Settings GetDefaultSettings()
        {            
            // Builds the settings in steps: scalar values in the initializer, then the transfer
            // path list, barcode list, program and update settings, document and OCR settings, and
            // filename patterns. No step reads an earlier one, so the order only sets the order of
            // items inside lists. The two keyword strings end each entry with a semicolon, and the
            // register keyword wraps its entries in parentheses. ImprinterString holds two braced
            // placeholders joined by a hyphen.
            var settings = new Settings
            {
                ImprinterString = "{datum}-{wfid}",
                BlankPageConfidence = 99.5f,
                BlankPageConfidenceBlackWhite = 99.0f,
                OcrRegisterKeyWord = "(Mandantennr;Büroklammern);",
                OcrSeparationKeyWord = "Trennseite;Eingegangen;",
                Contractor = string.Empty,
                OcrTimeout = 5000,
                LdapDomain = string.Empty,
                LdapUsername = "scanuser",
                LdapPassword = string.Empty,
                LdapGroupName = string.Empty,
                LdapOrganizationalUnit = string.Empty,
            };
            //Transfer Pfad Einstellungen werte voreinstellen.
            settings.Paths = new ObservableCollection<TargetPath>();
            // All six path entries use Id 0 and are told apart by their subclass and Type: UO V3,
            // SMB, FTP, e-mail, folder and MyTaxes. Paths is an ObservableCollection of the base
            // TargetPath type, so each subclass keeps its extra fields while sharing one list.
            settings.Paths.Add(new UoSetting()
            {
                Id = 0,
                Path = @"D:\UO_Mandanten\",
                Name = "Standard UO",
                Type = TargetType.DatevUoV3
            });
            // The SMB entry adds a domain and credentials to the path. Password is passed through
            // Cryptor.EncryptMessage when the settings are built, so code reading the field gets
            // that method's output, not the literal written here.
            settings.Paths.Add(new SmbSetting()
            {
                Id = 0,
                Path = @"D:\DMS_Mitarbeiter\",
                Name = "Standard SMB",
                Type = TargetType.Smb,
                Domain = "beispiel-domain.de",
                Username = "scanuser",
                Password = Cryptor.EncryptMessage("!Th1s1s4SecureP4ssw0rd?",
                "<ENCRYPTION_KEY>")
            });
            // Path holds a bare IP address with no scheme or port. UsePassiveMode is true, in line
            // with the PASSIVE TransferMode given to both users. Its password is produced by
            // Cryptor.EncryptMessage in the same way as the SMB entry's.
            settings.Paths.Add(new FtpSetting()
            {
                Id = 0,
                Path = "111.222.111.222",
                Name = "Standard FTP",
                Type = TargetType.Ftp,
                Username = "scanuser",
                Password = Cryptor.EncryptMessage("!ThisIsAPassword2?",
                "<ENCRYPTION_KEY>"),
                UsePassiveMode = true
            });
            // No Path is set. The sender address, server, port and credentials describe the e-mail
            // target instead. Port 587 with StartTlsEncryption matches the usual SMTP submission
            // setup, where the connection starts unencrypted and is upgraded with STARTTLS. The
            // username is a verbatim string, so its backslash stays literal.
            settings.Paths.Add(new EmailSetting()
            {
                Id = 0,
                AdressSender = "beispielsender@mail-server.com",
                Name = "Standard E-Mail",
                Type = TargetType.Email,
                Username = @"domain\benutzername",
                Password = Cryptor.EncryptMessage("!ThisIsAPassword?",
                        "<ENCRYPTION_KEY>"),
                Server = "abcd-1234.accessdomain.com",
                Port = 587,
                SslOption = SslOption.StartTlsEncryption,
            });
            // Local folder path under the ProgramData tree, written as a verbatim string so the
            // backslashes are kept as they are. This entry has no credentials.
            settings.Paths.Add(new FolderSetting()
            {
                Id = 0,
                Path = @"C:\ProgramData\Contoso Scanning\evdanor\Ablage",
                Name = "Standard Ordner",
                Type = TargetType.Folder,
            });
            // Last path entry, for the MyTaxes type. Like the UO and folder entries it sets only
            // Id, Path, Name and Type, with no credentials.
            settings.Paths.Add(new MyTaxesSetting()
            {
                Id = 0,
                Path = string.Empty,
                Name = "Standard Meine Steuern",
                Type = TargetType.DatevMyTaxes
            });

            // Six barcode entries. The boolean second argument is true only for the three Code128
            // variants with size suffixes, and false for plain Code128, DataMatrix and QRCode.
            // This is a plain List, unlike the observable Paths collection, so adding items raises
            // no change notifications.
            settings.BarcodeTypes = new List<BarcodeItem>
            {
                    new (BarcodeType.Code128, false),
                    new (BarcodeType.Code128_2616Mm, true),
                    new (BarcodeType.Code128_3636Mm, true),
                    new (BarcodeType.Code128_4040Mm, true),
                    new (BarcodeType.DataMatrix, false),
                    new (BarcodeType.QRCode, false)
            };

            // File mode is set explicitly to false instead of relying on the property's default
            // value.
            settings.FileModeEnabled = false;
            // The program settings use the de-DE culture, a custom user order, administrator edit
            // mode and an auto-logout timer value of 30. With UserOrder.Custom, the OrderId values
            // given to the two users above are the ones that decide their order.
            settings.ProgramSettings = new ProgramSettings
            {
                Culture = "de-DE",
                UserAutoLogoutTimer = 30,
                UserOrder = UserOrder.Custom,
                EditMode = EditMode.Administrator
            };

            // The update intervals are strings made of a number and a unit letter, not TimeSpan
            // values, so they are converted wherever they are read. The span before the forced
            // update dialog (3d) is shorter than the span before the forced update (4d).
            // LastFoundVersion starts as a newly constructed object.
            settings.UpdateSettings = new UpdateSettings
            {
                SearchForUpdateOnStart = true,
                UpdateCheckInterval = "3h",
                ForceUpdateDialogAfterTimespan = "3d",
                LastFoundVersion = new LastFoundVersion(),
                ForceUpdateAfterTimespan = "4d",
            };

            // Document and OCR settings use their parameterless constructors, so all their values
            // are the class defaults.
            settings.DocumentSettings = new DocumentSettings();
            settings.OcrSettings = new OcrSettings();

            // Backups of cache files start enabled.
            settings.CreateCacheFilesBackup = true;
            // Three filename patterns. Workflows refer to a pattern by Name, and every workflow
            // built in this class asks for "Standard", so removing or renaming that entry leaves
            // them without a match. Only the SAP entry uses PatternType.SAP; the other two use
            // PatternType.Default.
            settings.FilenamePatterns = new List<FilenamePattern>
            {
                new ()
                {
                    // The pattern texts come from FilenameGenerator members, so the stored config
                    // holds whatever structures the generator defines when the default config is
                    // built.
                    Name = "Standard",
                    Pattern = FilenameGenerator.DefaultStructure,
                    PatternType = PatternType.Default
                },
                new()
                {
                    Name = "Einzelseiten",
                    Pattern = FilenameGenerator.DefaultStructureSinglePages,
                    PatternType = PatternType.Default
                },
                new()
                {
                    Name = "SAP",
                    Pattern = FilenameGenerator.DefaultStructureSAP,
                    PatternType = PatternType.SAP
                },
            };

            // Uses the same number-plus-unit string form as the update settings, here 7d.
            settings.ConfigBackupTimespan = "7d";

            // Returns a fully populated Settings object. Each call builds a new one, so callers
            // may change it freely.
            return settings;
        }
    }
}
