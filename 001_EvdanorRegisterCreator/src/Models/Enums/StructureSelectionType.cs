/*
 * Kinds of structure level that can be selected: entries prefixed Datev or Agenda for those
 * systems, followed by unprefixed counterparts such as Client, DocumentType and DmsFolder.
 */
namespace Evdanor.RegisterCreator.Models.Enums
{
    public enum StructureSelectionType
    {
        Default,
        DatevConsultant,
        DatevClient,
        DatevDocumentType,
        DatevTaxYear,
        DatevCategory,
        DatevSubCategory,
        AgendaConsultant,
        AgendaClient,
        DatevDmsUser,
        DatevDmsClient,
        DatevDmsDomain,
        DatevDmsFolder,
        DatevDmsRegister,
        AgendaTarget,
        DatevPersonalAkte,
        Consultant,
        Client,
        DocumentType,
        Tax,
        Category,
        SubCategory,
        Target,
        DmsClient,
        DmsDomain,
        DmsFolder,
        DmsRegister
    }
}
