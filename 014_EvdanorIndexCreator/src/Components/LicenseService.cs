// Evdanor.IndexCreator | Evdanor.IndexCreator | Components | LicenseService

using Evdanor.IndexCreator.Interfaces;
using Evdanor.License.Interfaces;
using Evdanor.License.Models.Enums;
using Evdanor.License.Models.Licenses;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Enums;

namespace Evdanor.IndexCreator.Components;

/// <summary>
/// Holds the current license state: Initialize resets status and type and then validates a
/// non-empty key, and Load separately decrypts the key into IndexCreatorLicense. Status, type and
/// errors are copied from the injected manager after each check, so they reflect only the most
/// recent Validate call.
/// </summary>
public class LicenseService : ILicenseService
{
    private readonly ILogger _log;

    private readonly ILicenseManager<IndexCreatorLicense> _licenseManager;

    public LicenseService(ILogger log, ILicenseManager<IndexCreatorLicense> licenseManager)
    {
        _log = log ?? throw new ArgumentNullException(nameof(log));
        _licenseManager = licenseManager ?? throw new ArgumentNullException(nameof(licenseManager));
    }

    #region Properties

    /// <summary>
    /// Stays null until Load receives a non-empty key, and a later Load with an empty key sets it
    /// back to null.
    /// </summary>
    public IndexCreatorLicense? IndexCreatorLicense { get; private set; }

    /// <summary>
    /// Starts Inactive and is changed only by Initialize and Validate.
    /// </summary>
    public LicenseStatus LicenseStatus { get; private set; } = LicenseStatus.Inactive;

    public LicenseType LicenseType { get; private set; }

    /// <summary>
    /// Has no initializer, so it stays null until Validate has run; Initialize with an empty key
    /// returns before that happens.
    /// </summary>
    public List<string> LicenseErrors { get; private set; }

    /// <summary>
    /// Load overwrites this and sets it to true only when the decrypted license has a non-empty
    /// AgendaEmail.
    /// </summary>
    public bool IsAgendaEnabled { get; set; }

    #endregion

    #region Interface

    /// <summary>
    /// Initializes the license service
    /// </summary>
    public void Initialize(string licenseKey)
    {
        _log.Info("Initialize()");

        // Reset first so that an empty key leaves Inactive/None instead of the result of an
        // earlier check.
        LicenseStatus = LicenseStatus.Inactive;
        LicenseType = LicenseType.None;

        if (string.IsNullOrEmpty(licenseKey))
        {
            return;
        }

        // check license there is one
        Validate(licenseKey);
    }

    /// <summary>
    /// Validates the license
    /// </summary>
    public void Validate(string licenseKey)
    {
        _log.Info("Validate()");

        // The key is checked together with this machine's hardware serial number and the
        // application name, and the result is read from the manager's properties afterwards, so
        // the copies below must follow this call.
        _licenseManager.CheckMyLicense(
            licenseKey,
            Helper.Windows.Helpers.HardwareIdentifier.Instance.GetHardwareSerialNumber(),
            ApplicationName.IndexCreator
        );

        // update state
        LicenseStatus = _licenseManager.LicenseStatus;
        LicenseType = _licenseManager.LicenseType;
        LicenseErrors = _licenseManager.LicenseErrors;
    }

    /// <summary>
    /// Decrypts and loads the license
    /// </summary>
    public void Load(string licenseKey)
    {
        _log.Info("Load()");

        IndexCreatorLicense = string.IsNullOrEmpty(licenseKey) ? null : Decrypt(licenseKey);
        // Reads the license just assigned, so a null license, from an empty key, gives false
        // through the null-conditional access.
        IsAgendaEnabled = !string.IsNullOrEmpty(IndexCreatorLicense?.AgendaEmail);
    }

    /// <summary>
    /// Decrypts the license
    /// </summary>
    /// <returns></returns>
    public IndexCreatorLicense Decrypt(string licenseKey)
    {
        _log.Info("Decrypt()");

        return _licenseManager.DecryptLicense(licenseKey);
    }

    #endregion
}
