using Evdanor.Models.Datev.DatevMyTaxes;

namespace Evdanor.IndexCreator.Interfaces;

/// <summary>
/// Defines the contract for checking the license validity of consultants/clients or
/// document types in specific structures.
/// Provides methods to retrieve the current license details and evaluate the validity
/// of fetched consultants within a structure.
/// </summary>
public interface ILicenseCheck
{
    /// <summary>
    /// Retrieves the list of consultants from the specified DATEV MyTaxes structure.
    /// </summary>
    /// <param name="datevMyTaxesStructure">The structure to be inspected, which contains consultants' information for checks.</param>
    /// <returns>A list of consultant names as <c>List&lt;string&gt;</c></returns>
    List<string> GetConsultantsFromStructure(DatevMyTaxesStructure datevMyTaxesStructure);

    /// <summary>
    /// Retrieves the list of consultants authorized in the current license.
    /// </summary>
    /// <returns>A list of consultant names (<c>List&lt;string&gt;</c>) authorized under the current license.</returns>
    List<string> GetConsultantsFromLicense();

    /// <summary>
    /// Retrieves the list of consultant numbers from the current license.
    /// </summary>
    /// <returns>A list of consultant numbers authorized under the current license.</returns>
    List<int> GetConsultantNumbersFromLicense();

    /// <summary>
    /// Evaluates the validity of fetched consultants or document types against the current license.
    /// </summary>
    /// <param name="fetchedConsultants">The list of consultants or document types to be checked for license validity.</param>
    /// <param name="blockedConsultants">
    /// Outputs the list of consultants/document types that are either invalid or blocked.
    /// </param>
    /// <returns>A list of valid consultants/document types that are allowed by the current license.</returns>
    List<string> CheckLicenseForFetchedConsultants(
        List<string> fetchedConsultants,
        out List<string> blockedConsultants);
}
