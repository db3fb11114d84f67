using Evdanor.Config.Models;

namespace Evdanor.Config.Interfaces
{
    public interface ILocalConfigLoader
    {
        /// <summary>
        /// The ref parameter lets the loader replace the caller's configuration object; the bool
        /// reports success.
        /// </summary>
        bool LoadLocalConfig(ref Models.Configuration curConfiguration);

        bool LoadLocalConfig(ref TransferConfigSettings transferConfigSettings);

        /// <summary>
        /// Creates the local configuration files for Evdanor and for the transfer component.
        /// </summary>
        void CreateEvdanorLocalConfig();

        void CreateEvdanorTransferLocalConfig();
	}
}
