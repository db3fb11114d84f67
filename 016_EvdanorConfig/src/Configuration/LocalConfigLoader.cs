/*
 * Overlays values from machine-local XML files onto a configuration that is already loaded, and
 * can write sample versions of those files. One LoadLocalConfig fills general settings: location,
 * LDAP login, LDAP sync schedule, and the login of one DMS target path. The other fills the first
 * DMS server of the transfer settings. Both find their file through the injected storage path and
 * return false when the file is absent, loads as null or sets nothing; any exception is logged and
 * swallowed. The two Create methods save hard-coded sample objects to the same paths the loaders
 * read, so a created file is picked up by the next load.
 */
using Evdanor.Config.Interfaces;
using Evdanor.Config.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Datev.DatevDms;

namespace Evdanor.Config.Configuration
{
    /// <summary>
    /// Keeps no state beyond its two injected services, and each load call reads its file from disk
    /// again.
    /// </summary>
    public class LocalConfigLoader : ILocalConfigLoader
    {
        private ILogger _log;
        private IStoragePath _storagePath;

        /// <summary>
        /// Both dependencies are required: a null argument throws a plain Exception here instead of
        /// failing later inside a load.
        /// </summary>
        public LocalConfigLoader(ILogger logger, IStoragePath storagePath)
        {
            _log = logger ?? throw new Exception("ILogger not initialized");
            _storagePath = storagePath ?? throw new Exception("IStoragePath not initialized");
        }

        /// <summary>
        /// Changes the object passed in but never reassigns the ref parameter, so the caller keeps
        /// the same instance. Returns true once at least one value was applied. Settings,
        /// ProgramSettings, LdapSettings, LdapSynchronizationFrequency and Paths must already
        /// exist. A null there throws, is logged and gives false, while values copied before that
        /// point stay applied.
        /// </summary>
        public bool LoadLocalConfig(ref Models.Configuration curConfiguration)
        {
            try
            {
                // Set to true by each applied override and still false when the file is missing,
                // which lets callers tell whether anything changed.
                var hasValuesFromLocalConfig = false;

                // load local config if existent
                var localConfigFileName = Path.Combine(_storagePath.GetEvdanorConfigPath(), "evdanor_local_config.xml");

                var localConfigFile = new ConfigFile<LocalConfiguration>(_log, localConfigFileName);
                // Without a local file nothing changes and false is returned; a missing file is
                // not logged.
                if (File.Exists(localConfigFileName))
                {
                    var localConfig = localConfigFile.Load();
                    if (localConfig != null)
                    {
                        // Location is checked only for null, so an empty but non-null Location
                        // still replaces the main value, unlike the string fields below.
                        if(localConfig.LocalSettings?.LocalProgramSettings?.Location != null)
                        {
                            curConfiguration.Settings.ProgramSettings.Location = localConfig.LocalSettings.LocalProgramSettings.Location;
                            hasValuesFromLocalConfig = true;
                        }

                        //ldap settings
                        if (localConfig.LocalSettings?.LocalLdapSettings != null)
                        {
                            // Each LDAP string overrides only when it is non-empty, so a blank
                            // element keeps the main configuration's value; a local file cannot
                            // clear one of these fields.
                            if (!string.IsNullOrEmpty(localConfig.LocalSettings.LocalLdapSettings.Domain))
                            {
                                curConfiguration.Settings.LdapSettings.Domain = localConfig.LocalSettings.LocalLdapSettings.Domain;
                                hasValuesFromLocalConfig = true;
                            }
                            if (!string.IsNullOrEmpty(localConfig.LocalSettings.LocalLdapSettings.Username))
                            {
                                curConfiguration.Settings.LdapSettings.Username = localConfig.LocalSettings.LocalLdapSettings.Username;
                                hasValuesFromLocalConfig = true;
                            }
                            if (!string.IsNullOrEmpty(localConfig.LocalSettings.LocalLdapSettings.Password))
                            {
                                curConfiguration.Settings.LdapSettings.Password = localConfig.LocalSettings.LocalLdapSettings.Password;
                                hasValuesFromLocalConfig = true;
                            }
                            // Port and UseSsl are nullable in the local model, and null means "not
                            // given". For example, Port 1234 in the file replaces the main port,
                            // while a missing Port keeps it.
                            if (localConfig.LocalSettings.LocalLdapSettings.Port != null)
                            {
                                curConfiguration.Settings.LdapSettings.Port = (int)localConfig.LocalSettings.LocalLdapSettings.Port;
                                hasValuesFromLocalConfig = true;
                            }
                            if (localConfig.LocalSettings.LocalLdapSettings.UseSsl != null)
                            {
                                curConfiguration.Settings.LdapSettings.UseSsl = (bool)localConfig.LocalSettings.LocalLdapSettings.UseSsl;
                                hasValuesFromLocalConfig = true;
                            }
                            if (!string.IsNullOrEmpty(localConfig.LocalSettings.LocalLdapSettings.GroupName))
                            {
                                curConfiguration.Settings.LdapSettings.GroupName = localConfig.LocalSettings.LocalLdapSettings.GroupName;
                                hasValuesFromLocalConfig = true;
                            }
                            if (!string.IsNullOrEmpty(localConfig.LocalSettings.LocalLdapSettings.OrganizationalUnit))
                            {
                                curConfiguration.Settings.LdapSettings.OrganizationalUnit = localConfig.LocalSettings.LocalLdapSettings.OrganizationalUnit;
                                hasValuesFromLocalConfig = true;
                            }
                            // The implementation is given by enum member name or a numeric string,
                            // both of which Enum.TryParse accepts, with case-sensitive matching. A
                            // value that does not parse leaves the current implementation
                            // unchanged and writes no log entry.
                            if (!string.IsNullOrEmpty(localConfig.LocalSettings.LocalLdapSettings.LdapServiceImplementation))
                            {
                                if (Enum.TryParse(localConfig.LocalSettings.LocalLdapSettings.LdapServiceImplementation, out Evdanor.Models.Ldap.Enums.LdapServiceImplementationType ldapImplementationType))
                                {
                                    curConfiguration.Settings.LdapSettings.LdapServiceImplementation = ldapImplementationType;
                                }
                            }
                        }

                        //ldap synchronization frequency
                        if (localConfig.LocalSettings?.LocalLdapSynchronizationSettings != null)
                        {
                            // Schedule fields follow the same rule: a null value keeps the main
                            // setting. LdapSyncAtStart is cast from the local nullable to the
                            // LdapSyncAtStart type.
                            if (localConfig.LocalSettings.LocalLdapSynchronizationSettings.LdapSyncAtStart != null)
                            {
                                curConfiguration.Settings.LdapSynchronizationFrequency.LdapSyncAtStart =
                                    (LdapSyncAtStart)localConfig.LocalSettings.LocalLdapSynchronizationSettings.LdapSyncAtStart;
                                hasValuesFromLocalConfig = true;

                            }
                            if (localConfig.LocalSettings.LocalLdapSynchronizationSettings.Frequency != null)
                            {
                                curConfiguration.Settings.LdapSynchronizationFrequency.Frequency =
                                    localConfig.LocalSettings.LocalLdapSynchronizationSettings.Frequency.Value;
                                hasValuesFromLocalConfig = true;
                            }
                            if (localConfig.LocalSettings.LocalLdapSynchronizationSettings.Day != null)
                            {
                                curConfiguration.Settings.LdapSynchronizationFrequency.Day =
                                    localConfig.LocalSettings.LocalLdapSynchronizationSettings.Day.Value;
                                hasValuesFromLocalConfig = true;
                            }
                            // Hour is a string and is copied as text without any format check.
                            if (!string.IsNullOrEmpty(localConfig.LocalSettings.LocalLdapSynchronizationSettings.Hour))
                            {
                                curConfiguration.Settings.LdapSynchronizationFrequency.Hour =
                                    localConfig.LocalSettings.LocalLdapSynchronizationSettings.Hour;
                                hasValuesFromLocalConfig = true;
                            }
                            if (localConfig.LocalSettings.LocalLdapSynchronizationSettings.Overwrite != null)
                            {
                                curConfiguration.Settings.LdapSynchronizationFrequency.Overwrite =
                                    (bool)localConfig.LocalSettings.LocalLdapSynchronizationSettings.Overwrite;
                                hasValuesFromLocalConfig = true;
                            }
                            if (localConfig.LocalSettings.LocalLdapSynchronizationSettings.DeleteInexistentUsers != null)
                            {
                                curConfiguration.Settings.LdapSynchronizationFrequency.DeleteInexistentUsers =
                                    (bool)localConfig.LocalSettings.LocalLdapSynchronizationSettings.DeleteInexistentUsers;
                                hasValuesFromLocalConfig = true;
                            }
                        }

                        //target local config - login valid for selected target path position
                        if (localConfig.LocalSettings?.LocalTargetSettings?.LocalDmsTargetSettings != null)
                        {
                            var localDmsTargetSettings = localConfig.LocalSettings.LocalTargetSettings.LocalDmsTargetSettings;
                            // FirstOrDefault takes the first match. The as-cast gives null when
                            // that path is not the DMS setting type, which leads to the same
                            // warning branch as an Id with no match.
                            var curDmsTargetPath = curConfiguration.Settings.Paths.FirstOrDefault(p =>
                                p.Type == Evdanor.Models.Common.Transfer.TargetType.Dms
                                && p.Id == localDmsTargetSettings.TargetPathId) as Evdanor.Models.Common.Transfer.DatevDmsSetting;
                            if (curDmsTargetPath != null)
                            {
                                // Username and Password are copied as they are, without the empty
                                // checks used above, so an absent value in the local file clears
                                // the target's login. Nothing is encrypted here: the file must
                                // already hold the form the target expects. The sample written by
                                // CreateEvdanorLocalConfig stores it encrypted.
                                curDmsTargetPath.Username = localDmsTargetSettings.Username;
                                curDmsTargetPath.Password = localDmsTargetSettings.Password;
                                hasValuesFromLocalConfig = true;
                            }
                            else
                            {
                                // An Id with no match is only warned about, and the method can
                                // still return true because of earlier overrides.
                                _log.Warn($"failed to assign values of local config to Target DMS configuration with Id: {localDmsTargetSettings.TargetPathId}");
                            }
                        }
                    }
                    else
                    {
                        // Load returning null for an existing file produces a warning; nothing is
                        // changed and false is returned.
                        _log.Warn("local config file found but nothing loaded");
                    }
                }

                return hasValuesFromLocalConfig;
            }
            catch (Exception ex)
            {
                // Any exception, for example from Load or from a missing nested settings object,
                // is logged and reported as false. Overrides applied before the throw are not
                // rolled back.
                _log.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Load local config into <see cref="TransferConfigSettings"/>
        /// </summary>
        /// <param name="transferConfigSettings"></param>
        /// <returns><see langword="true" /> when values were taken from the local config</returns>
        public bool LoadLocalConfig(ref TransferConfigSettings transferConfigSettings)
        {
            try
            {
                // Uses a separate file in the transfer config folder; only DmsServer1 of the local
                // model is consulted.
                var hasValuesFromLocalConfig = false;
                var localTransferConfigFileName = Path.Combine(_storagePath.GetEvdanorTransferConfigPath(), "evdanor.transfer_local_config.xml");
                var localConfigFile = new ConfigFile<LocalTransferConfigSettings>(_log, localTransferConfigFileName);

                if (File.Exists(localTransferConfigFileName))
                {
                    var localConfig = localConfigFile.Load();

                    if (localConfig != null)
                    {
                        // The property pattern both null-checks DmsServer1 and binds it, so a file
                        // without it sets nothing. DmsServer1 of the transfer settings must
                        // already exist, otherwise the resulting exception becomes false.
                        if (localConfig.LocalDatevDmsSettings?.DmsServer1 is { } loadedDmsSettings)
                        {
                            if (!string.IsNullOrEmpty(loadedDmsSettings.Protocol))
                            {
                                transferConfigSettings.DatevDmsSettings.DmsServer1.Protocol = loadedDmsSettings.Protocol;
                                hasValuesFromLocalConfig = true;
                            }
                            if (!string.IsNullOrEmpty(loadedDmsSettings.Hostname))
                            {
                                transferConfigSettings.DatevDmsSettings.DmsServer1.Hostname = loadedDmsSettings.Hostname;
                                hasValuesFromLocalConfig = true;
                            }
                            if (!string.IsNullOrEmpty(loadedDmsSettings.Username))
                            {
                                transferConfigSettings.DatevDmsSettings.DmsServer1.Username = loadedDmsSettings.Username;
                                hasValuesFromLocalConfig = true;
                            }
                            if (!string.IsNullOrEmpty(loadedDmsSettings.Password))
                            {
                                transferConfigSettings.DatevDmsSettings.DmsServer1.Password = loadedDmsSettings.Password;
                                hasValuesFromLocalConfig = true;
                            }
                            // A port of 0 or below counts as "not given": a local Port of 0 keeps
                            // the main port, and 8443 replaces it.
                            if (loadedDmsSettings.Port > 0)
                            {
                                transferConfigSettings.DatevDmsSettings.DmsServer1.Port = loadedDmsSettings.Port;
                                hasValuesFromLocalConfig = true;
                            }
                            // None counts as "not given", so a local file cannot lower the
                            // features to None.
                            if (loadedDmsSettings.ApiFeatures != Evdanor.Models.Enums.Datev.Dms.DmsServerApiFeatures.None)
                            {
                                transferConfigSettings.DatevDmsSettings.DmsServer1.ApiFeatures = loadedDmsSettings.ApiFeatures;
                                hasValuesFromLocalConfig = true;
                            }
                        }
                    }
                    else
                    {
                        _log.Warn("local config file found but nothing loaded");
                    }
                }

                return hasValuesFromLocalConfig;
            }
            catch (Exception ex)
            {
                // As in the other overload, a logged exception gives false while fields already
                // copied stay set.
                _log.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Create <c>evdanor_local_config.xml</c> with demo data at <see cref="IStoragePath.GetEvdanorConfigPath"/>
        /// </summary>
        public void CreateEvdanorLocalConfig()
        {
            // Writes the file the first LoadLocalConfig reads. There is no exception handling, so
            // failures from the storage path or Save reach the caller.
            var configFileName = Path.Combine(_storagePath.GetEvdanorConfigPath(), "evdanor_local_config.xml");
            var configFileLocal = new ConfigFile<LocalConfiguration>(_log, configFileName);
            // The sample fills only some fields, and the loader skips the null ones. Loading it
            // changes only the LDAP username, the location and the login of the Dms path whose Id
            // is 0; if no such path exists, that part only logs a warning.
            var localConfiguration = new Models.LocalConfiguration()
            {
                LocalSettings = new ()
                {
                    LocalLdapSettings = new ()
                    {
                        Username = "testerldap",
                    },
                    LocalProgramSettings = new ()
                    {
                        Location = "Ngb",
                    },
                    LocalTargetSettings = new ()
                    {
                        LocalDmsTargetSettings = new ()
                        {
                            TargetPathId = 0,
                            Username = "dms-user",
                            Password = Cryptor.EncryptPassword("test1243")
                        }
                    }
                }

            };
            configFileLocal.Save(localConfiguration);
        }

        /// <summary>
        /// Create <c>evdanor.transfer_local_config.xml</c> with demo data at <see cref="IStoragePath.GetEvdanorTransferConfigPath"/>
        /// </summary>
        public void CreateEvdanorTransferLocalConfig()
        {
            // Counterpart for the transfer file, written where the second LoadLocalConfig looks.
            var configFileName = Path.Combine(_storagePath.GetEvdanorTransferConfigPath(), "evdanor.transfer_local_config.xml");
            var configFileLocal = new ConfigFile<LocalTransferConfigSettings>(_log, configFileName);
            // As in the other sample, the password goes through Cryptor.EncryptPassword before
            // saving, and the transfer loader copies Password with no decryption step.
            var localTransferConfigSettings = new LocalTransferConfigSettings()
            {
                LocalDatevDmsSettings = new LocalDatevDmsSettings()
                {
                    DmsServer1 = new DmsServer(1, "https", "127.0.0.1", 58452, "tester", Cryptor.EncryptPassword("test321"), Evdanor.Models.Enums.Datev.Dms.DmsServerApiFeatures.All)
                }
            };
            configFileLocal.Save(localTransferConfigSettings);
        }
    }
}
