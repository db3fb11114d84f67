using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents the client information.<br />
///     Contains all relevant data, so that we can create the client information box on the register pages.<br /><br />
/// </summary>
public class ClientInfo
{
    /// <summary>
    ///     The position of the page on which to print the client information box (<see cref="PagePosition" />).
    /// </summary>
    public PagePosition Position { get; set; }

    /// <summary>
    ///     The label of the client name (as text) from the CSV file.
    /// </summary>
    public string ClientNameLabel { get; set; }

    /// <summary>
    ///     The name of the client (as text) from the CSV file.
    /// </summary>
    public string ClientName { get; set; }

    /// <summary>
    ///     The label of the client number (as text) from the CSV file.
    /// </summary>
    public string ClientNumberLabel { get; set; }

    /// <summary>
    ///     The client number (as text) from the CSV file.
    /// </summary>
    public string ClientNumber { get; set; }

    /// <summary>
    ///     The tax year of the client (as text) from the CSV file.
    /// </summary>
    public string TaxYear { get; set; }

    #region constructors
    /// <summary>
    ///     The default constructor of the ClientInfo class.<br />
    ///     Creates a new instance of ClientInfo with no parameters.
    /// </summary>
    public ClientInfo()
    {
    }

    /// <summary>
    ///     The constructor of the ClientInfo class.<br />
    ///     Creates a new instance of ClientInfo, with the parameters set.
    /// </summary>
    /// <param name="clientNameLabel">The label of the client name (as text).</param>
    /// <param name="clientName">The client name.</param>
    /// <param name="clientNumberLabel">The label of the client number (as text).</param>
    /// <param name="clientNumber">The client number.</param>
    /// <param name="position">The position of the page on which to print this box (<see cref="PagePosition" />).</param>
    public ClientInfo(string clientNameLabel, string clientName, string clientNumberLabel, string clientNumber, PagePosition position)
    {
        // This overload leaves TaxYear unset, so it stays null until assigned; consumers that
        // print the tax year must expect null for boxes built this way.
        ClientNameLabel = clientNameLabel;
        ClientName = clientName;
        ClientNumberLabel = clientNumberLabel;
        ClientNumber = clientNumber;
        Position = position;
    }

    /// <summary>
    ///     The constructor of the ClientInfo class.<br />
    ///     Creates a new instance of ClientInfo, with the parameters set.
    /// </summary>
    /// <param name="clientNameLabel">The label of the client name (as text).</param>
    /// <param name="clientName">The client name.</param>
    /// <param name="clientNumberLabel">The label of the client number (as text).</param>
    /// <param name="clientNumber">The client number.</param>
    /// <param name="position">The position of the page on which to print this box (<see cref="PagePosition" />).</param>
    /// <param name="taxYear">The tax year.</param>
    public ClientInfo(string clientNameLabel, string clientName, string clientNumberLabel, string clientNumber, PagePosition position, string taxYear)
    {
        // Same assignments as the five-parameter overload plus TaxYear; the parameter order puts
        // position before taxYear, so callers passing two strings at the end must keep that order.
        ClientNameLabel = clientNameLabel;
        ClientName = clientName;
        ClientNumberLabel = clientNumberLabel;
        ClientNumber = clientNumber;
        Position = position;
        TaxYear = taxYear;
    }
    #endregion
}
