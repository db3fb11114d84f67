/*
 * Kinds of custom values: generic name and id, DATEV numbers and ids, Agenda names and ids,
 * register prefix and client id.
 */
namespace Evdanor.RegisterCreator.Models.Enums
{
    public enum CustomValueType
    {
        Name,
        Id,
        DatevConsultantNr,
        DatevClientNr,
        DatevClientId,
        DatevBaseNr,
        DatevDocumentTypeId,
        DatevCategoryId,
        DatevSubCategoryId,
        DatevTaxYear,
        AgendaConsulantName,
        AgendaClientName,
        AgendaTargetName,
        AgendaTargetId,
        RegisterPrefix,
        ClientId,
        DatevMyTaxAddYear
    }
}
