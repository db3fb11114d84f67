/*
 * Classifies the kind of a value, with explicit numbers from -1 for Unknown up to 15, so each
 * member keeps its number if the members are reordered.
 */
namespace Evdanor.ImageProcessing.Models;

public enum DataType
{
    Unknown = -1,
    PhoneNumber = 0,
    EmailAddress = 1,
    Currency = 2,
    Number = 3,
    DateTime = 4,
    String = 5,
    PostCode = 6,
    URL = 7,
    Percentage = 8,
    Symbol = 9,
    VatIDValue = 10,
    TimePeriod = 11,
    IBAN = 12,
    BIC = 13,
    CreditCard = 14,
    UID = 15,
}
