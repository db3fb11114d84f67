using Evdanor.IndexCreator.Interfaces;
using Evdanor.License.Models.Licenses;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Datev.DatevMyTaxes;

namespace Evdanor.IndexCreator.Components;

public class LicenseCheck : ILicenseCheck
{
    private readonly ILogger _log;

    private readonly IndexCreatorLicense _indexCreatorLicense;

    public LicenseCheck(ILogger logger, IndexCreatorLicense indexCreatorLicense)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _indexCreatorLicense = indexCreatorLicense ?? throw new Exception("IndexCreatorLicense not initialized!");
    }

    /// <summary>
    /// Returns all accessible consultants from given datev companies
    /// </summary>
    /// <param name="datevMyTaxesStructure"></param>
    /// <returns></returns>
    public List<string> GetConsultantsFromStructure(DatevMyTaxesStructure datevMyTaxesStructure)
    {
        // Returns numbers in fetch order, duplicates included.
        return datevMyTaxesStructure.DatevMyTaxesConsultants.Select(curConsultant => curConsultant.ConsultantNumber).ToList();
    }

    /// <summary>
    /// Returns all licensed consultants
    /// </summary>
    /// <returns></returns>
    public List<string> GetConsultantsFromLicense()
    {
        _log.Info("GetConsultantsFromLicense");

        var consultantNumbers =
            _indexCreatorLicense.UnlockedDatevConsultants.Select(consultant => consultant).ToList();

        _log.Debug("licensed consultant numbers: " + string.Join(", ", consultantNumbers));

        return consultantNumbers;
    }

    /// <summary>
    /// Method to get Konsultant-Nr. from license
    /// </summary>
    /// <returns></returns>
    public List<int> GetConsultantNumbersFromLicense()
    {
        _log.Info("GetConsultantsFromLicense");

        var consultantNumbers =
            _indexCreatorLicense.UnlockedDatevConsultants.Select(consultant => Convert.ToInt32(consultant)).ToList();

        _log.Debug("licensed consultant numbers: " + string.Join(", ", consultantNumbers));

        return consultantNumbers;
    }

    /// <summary>
    /// Checks fetched consultants against license consultants.
    /// </summary>
    /// <param name="fetchedConsultants"></param>
    /// <param name="blockedConsultants"></param>
    /// <returns></returns>
    public List<string>? CheckLicenseForFetchedConsultants(List<string> fetchedConsultants, out List<string> blockedConsultants)
    {
        _log.Info("CheckLicenseForFetchedConsultants()");

        // initializing out var
        blockedConsultants = new List<string>();

        // null or count == 0 - no license issued
        if (_indexCreatorLicense?.UnlockedDatevConsultants == null || _indexCreatorLicense.UnlockedDatevConsultants.Count == 0)
        {
            return null;
        }

        // prepare consultant numbers
        var licenseConsultants = _indexCreatorLicense.UnlockedDatevConsultants;
        // Trimming rewrites the licence's own list in place, so later readers see trimmed numbers
        // too.
        TrimLicenseConsultants(licenseConsultants);

        // developer license
        if (CheckForDeveloperLicense(licenseConsultants))
        {
            return fetchedConsultants;
        }

        // universal license
        if (CheckForUnlimitedLicense(licenseConsultants, fetchedConsultants))
        {
            return fetchedConsultants;
        }

        // check fetched consultants against license
        var availableConsultants = fetchedConsultants.ToList();
        foreach (var consultant in fetchedConsultants)
        {
            if (!licenseConsultants.Contains(consultant))
            {
                availableConsultants.Remove(consultant);
                blockedConsultants.Add(consultant);
            }
        }

        return availableConsultants;
    }

    /// <summary>
    /// Checks license consultants for developer license
    /// </summary>
    /// <param name="licenseConsultants"></param>
    /// <returns></returns>
    private bool CheckForDeveloperLicense(List<string> licenseConsultants)
    {
        _log.Info("CheckForDeveloperLicense()");

        // developer license
        if (licenseConsultants.Count == 1 && licenseConsultants[0] == "*")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks license consultants for unlimited license
    /// </summary>
    /// <param name="licenseConsultants"></param>
    /// <param name="fetchedConsultants"></param>
    /// <returns></returns>
    private bool CheckForUnlimitedLicense(List<string> licenseConsultants, List<string> fetchedConsultants)
    {
        _log.Info("CheckForUnlimitedLicense()");

        // unlimited license
        if (_indexCreatorLicense.LicenseEdition == License.Models.Enums.IndexCreator.LicenseEdition.Unlimited)
        {
            var unlimited = false;
            foreach (var consultant in fetchedConsultants)
            {
                if (licenseConsultants.Contains(consultant))
                {
                    unlimited = true;
                }
            }

            if (unlimited)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Trims license consultants
    /// </summary>
    /// <param name="licenseConsultants"></param>
    private void TrimLicenseConsultants(List<string> licenseConsultants)
    {
        for (int i = 0; i < licenseConsultants.Count; i++)
        {
            licenseConsultants[i] = licenseConsultants[i].Trim();
        }
    }
}
