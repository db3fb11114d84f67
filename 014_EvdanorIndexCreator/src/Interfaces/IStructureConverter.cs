using System.Windows.Input;
using Evdanor.Models.Agenda;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevPersonnel;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.RegisterCreator.Models;

namespace Evdanor.IndexCreator.Interfaces;

/// <summary>
/// A class to convert structure models, retrieved from datev.
/// </summary>
public interface IStructureConverter
{
    /// <summary>
    /// From datev online models to a structure selection model.
    /// </summary>
    /// <param name="datevUoStructure">Datev uo structure.</param>
    /// <returns>Structure selections.</returns>
    List<StructureSelection> CreateStructureSelectionFromDatevUo(DatevUoStructure datevUoStructure);

    /// <summary>
    /// Datev my taxes structure converter.
    /// </summary>
    /// <param name="datevMyTaxesStructure">A datev structure.</param>
    /// <returns>Structure selections.</returns>
    List<StructureSelection> CreateStructureSelectionFromDatevMyTaxes(DatevMyTaxesStructure datevMyTaxesStructure);

    /// <summary>
    /// Datev dms structure converter.
    /// </summary>
    /// <param name="datevDmsStructure">A datev structure.</param>
    /// <returns>Structure selections.</returns>
    List<StructureSelection> CreateStructureSelectionFromDatevDms(DmsStructure datevDmsStructure);

    /// <summary>
    /// Agenda structure converter.
    /// </summary>
    /// <param name="agendaStructure">The agenda structure.</param>
    /// <returns>Structure selections.</returns>
    List<StructureSelection> CreateStructureSelectionFromAgenda(AgendaStructure agendaStructure);

    /// <summary>
    /// Datev personal akte structure converter.
    /// </summary>
    /// <param name="personnels">A datev structure.</param>
    /// <returns>Structure selections.</returns>
    List<StructureSelection> CreateStructureSelectionFromDatevPersonalAkte(DatevPersonnels personnels);

    /// <summary>
    /// Sets the parents for each structure recursively.
    /// </summary>
    /// <param name="structure">The structure.</param>
    /// <param name="parentStructure">Optional parent structure.</param>
    void SetParentsRecursive(StructureSelection structure, StructureSelection? parentStructure = null);

    /// <summary>
    /// Sets up the commands for each structure recursively.
    /// </summary>
    /// <param name="structure">The structure.</param>
    /// <param name="command">A command.</param>
    void SetCommandsRecursive(StructureSelection structure, ICommand command);

    /// <summary>
    /// Sets up the extra commands for each structure recursively.
    /// </summary>
    /// <param name="structure">The structure.</param>
    /// <param name="command">A command.</param>
    void SetExtraCommandsRecursive(StructureSelection structure, ICommand command);

    /// <summary>
    /// Calculates the number of checked register elements.
    /// </summary>
    /// <param name="structureSelections">The structure selections.</param>
    /// <returns>A number.</returns>
    int CalculateCheckedRegisterElements(IEnumerable<StructureSelection> structureSelections);

    /// <summary>
    /// Calculates the number of checked clients.
    /// </summary>
    /// <param name="structureSelections">The structure selections.</param>
    /// <returns>A number.</returns>
    int CalculateCheckedClients(IEnumerable<StructureSelection> structureSelections);
}
