using Evdanor.License.Models.Enums;
using Evdanor.License.Models.Licenses;

namespace Evdanor.IndexCreator.Interfaces;

/// <summary>
/// Defines the contract for loading and validating the IndexCreator license.
/// </summary>
public interface ILicenseService
{
    /// <summary>
    /// Gets the license object holding the current configuration.
    /// </summary>
    IndexCreatorLicense? IndexCreatorLicense { get; }

    /// <summary>
    /// Gets a value indicating whether the application is licensed.
    /// </summary>
    LicenseStatus LicenseStatus { get; }

    /// <summary>
    /// Gets a value indicating the license type (e.g. trial, full).
    /// </summary>
    LicenseType LicenseType { get; }

    /// <summary>
    /// Gets the list of license errors.
    /// </summary>
    List<string> LicenseErrors { get; }

    /// <summary>
    /// Gets a value indicating whether the agenda is part of the license.
    /// </summary>
    bool IsAgendaEnabled { get; set; }

    /// <summary>
    /// Initializes the service by loading the license.
    /// </summary>
    /// <param name="licenseKey">A string value.</param>
    void Initialize(string licenseKey);

    /// <summary>
    /// Validates the license.
    /// </summary>
    /// <param name="licenseKey">A string value.</param>
    void Validate(string licenseKey);

    /// <summary>
    /// Loads the license and applies it
    /// </summary>
    /// <param name="licenseKey">A string value.</param>
    void Load(string licenseKey);

    /// <summary>
    /// Decrypts the license
    /// </summary>
    /// <param name="licenseKey">A string value.</param>
    /// <returns>The <see cref="IndexCreatorLicense"/>.</returns>
    IndexCreatorLicense Decrypt(string licenseKey);
}
