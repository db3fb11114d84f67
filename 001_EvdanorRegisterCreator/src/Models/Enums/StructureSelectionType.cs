namespace Evdanor.RegisterCreator.Models.Enums
{
    /// <summary>
    /// Level of the DATEV or Agenda structure that a selection refers to.
    /// </summary>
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
        DatevPersonalAkte
    }
}
