/*
 * Root configuration object that combines scanner data, serial, activation and feature values,
 * device identity, workflows, workflow and settings profiles, users and the Settings tree. Its
 * constructor creates every reference-typed section except the strings, so a newly built
 * Configuration can be walked without null checks. The obsolete scanner strings remain beside the
 * Scanner object, which holds its own Name, Counter and Serial; nothing here copies values between
 * the two.
 */
using Evdanor.Models.Common.User;
using Evdanor.Models.Models.Profiles.Settings;
using Evdanor.Models.Models.Profiles.Workflow;
using Evdanor.Models.Models.Workflow;
using System.Collections.ObjectModel;

namespace Evdanor.Config.Models
{
    public class Configuration
    {
        public string? ConfigVersion { get; set; }

        [Obsolete]
        public string? CurrentScannerName { get; set; }

        [Obsolete]
        public string? ScannerCounter { get; set; }

        [Obsolete]
        public string? ScannerSerial { get; set; }

        public Scanner Scanner { get; set; }

        public string? SerialNo { get; set; }

        public string? ActivationKey { get; set; }

        public ulong FeatureId { get; set; }

        public long ExpirationDate { get; set; }

        public SystemInfo? SystemInfo { get; set; }

        public Guid UniqueDeviceId { get; set; }

        public ObservableCollection<Workflow> Workflows { get; set; }

        public WorkflowProfiles WorkflowProfiles { get; set; }

        public SettingsProfiles SettingsProfiles { get; set; }

        public ObservableCollection<User> Users { get; set; }

        public Settings Settings { get; set; }

        /// <summary>
        /// SystemInfo is declared nullable but is created here as well, so it is null only after a
        /// later assignment.
        /// </summary>
        public Configuration()
        {
            Scanner = new Scanner();
            Workflows = new ObservableCollection<Workflow>();
            WorkflowProfiles = new WorkflowProfiles();
            SettingsProfiles = new SettingsProfiles();
            Users = new ObservableCollection<User>();
            Settings = new Settings();
            SystemInfo = new SystemInfo();
        }
    }
}
