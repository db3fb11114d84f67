/*
 * Turns several source structures (DATEV UO, DATEV MyTaxes, Agenda, DATEV personnel records and
 * DATEV DMS) into trees of StructureSelection nodes. Each method returns a list of top-level
 * nodes, and the nested levels sit in each node's Childs list. Every node gets a display name, a
 * value and a StructureSelectionType, and most also get CustomValues tagged by CustomValueType
 * that carry source identifiers onward. Some branches build nodes with the constructor that takes
 * a parent by ref and others without it, so SetParentsRecursive walks the Childs lists and sets
 * Parent on every descendant either way. The other recursive helpers attach the checkbox and extra
 * commands to whole trees, and the counting methods walk the same trees to total the checked nodes
 * of chosen types.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Agenda;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevPersonnel;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;

#endregion

namespace Evdanor.IndexCreator.Components;

public class StructureConverter : IStructureConverter
{
    private readonly ILogger _log;

    /// <summary>
    /// A null logger is rejected at once with a plain Exception, so every later _log call can
    /// assume a logger is present.
    /// </summary>
    public StructureConverter(ILogger logger)
    {
        _log = logger ?? throw new System.Exception("ILogger not initialized!");
    }


    /// <summary>
    /// Builds one tree per consultant with three levels: consultant, then its clients, then each
    /// client's document types. The consultant number is both the display name and the value of the
    /// top node and is also stored as RegisterPrefix. Each child is appended to its parent's Childs
    /// only after the child's own children have been added.
    /// </summary>
    public List<StructureSelection> CreateStructureSelectionFromDatevUo(DatevUoStructure datevUoStructure)
    {
        _log.Info("CreateStructureSelectionFromDatevUo()");

        var structureSelections = new List<StructureSelection>();

        foreach (var consultant in datevUoStructure.DatevUoConsultants)
        {
            var structureSelectionConsultant = new StructureSelection(
                consultant.ConsultantNumber,
                consultant.ConsultantNumber,
                StructureSelectionType.Consultant);

            //consulantnumber always used as register prefix
            structureSelectionConsultant.CustomValues.Add(
                new CustomValue(CustomValueType.RegisterPrefix, consultant.ConsultantNumber));

            foreach (var client in consultant.DatevUoClients)
            {
                // The display name joins name and number. For example, client "Alpha" with number
                // "10001" shows as "Alpha (10001)", while the node value stays "10001".
                var structureSelectionClient =
                    new StructureSelection($"{client.Name} ({client.ClientNumber})", client.ClientNumber,
                        ref structureSelectionConsultant,
                        StructureSelectionType.Client); //parent = structureSelectionConsultant

                structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.Name, client.Name));
                structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.DatevClientNr, client.ClientNumber));
                // ClientId joins consultant and client number with a hyphen. For example,
                // consultant "1234" and client "567" give "1234-567", so the same client number
                // under two consultants yields two distinct ids.
                structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.ClientId, consultant.ConsultantNumber + "-" + client.ClientNumber));

                foreach (var documentType in client.DatevUoDocumentTypes)
                {
                    var structureSelectionDocumentType = new StructureSelection(
                        documentType.Name, documentType.Name, ref structureSelectionClient,
                        StructureSelectionType.DocumentType);

                    // Document type nodes carry their name and source id. The source id goes in as
                    // DatevCategoryId, the same key the MyTaxes categories use.
                    structureSelectionDocumentType.CustomValues.Add(
                        new CustomValue(CustomValueType.Name, documentType.Name));
                    structureSelectionDocumentType.CustomValues.Add(
                        new CustomValue(CustomValueType.DatevCategoryId, documentType.Id));

                    structureSelectionClient.Childs.Add(structureSelectionDocumentType);
                }

                structureSelectionConsultant.Childs.Add(structureSelectionClient);
            }

            structureSelections.Add(structureSelectionConsultant);
        }

        return structureSelections;
    }

    /// <summary>
    /// Builds trees with the levels consultant, client, tax year, category and an optional
    /// subcategory level. Unlike the UO path, client.Id is the client node's value and its
    /// ClientId. The numeric client and base numbers are stored as text.
    /// </summary>
    public List<StructureSelection> CreateStructureSelectionFromDatevMyTaxes(DatevMyTaxesStructure datevMyTaxesStructure)
    {
        _log.Info("CreateStructureSelectionFromDatevMyTaxes()");

        var structureSelections = new List<StructureSelection>();

        foreach (var consultant in datevMyTaxesStructure.DatevMyTaxesConsultants.ToList())
        {
            // A null consultant number gives an empty display name, but the value and
            // RegisterPrefix receive the number as it is.
            var structureSelectionConsultant = new StructureSelection(
                consultant.ConsultantNumber ?? "",
                consultant.ConsultantNumber,
                StructureSelectionType.Consultant);

            //consulantnumber always used as register prefix
            structureSelectionConsultant.CustomValues.Add(
                new CustomValue(CustomValueType.RegisterPrefix, consultant.ConsultantNumber));

            foreach (var client in consultant.DatevMyTaxesClients)
            {
                // The client node is created without a parent argument, unlike the tax year and
                // category nodes below it.
                var structureSelectionClient =
                    new StructureSelection($"{client.Name} ({client.Id})", client.Id,
                        StructureSelectionType.Client);

                structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.Name, client.Name));
                structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.DatevClientNr, client.ClientNumber.ToString()));
                structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.ClientId, client.Id));
                structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.DatevBaseNr, client.BaseNumber.ToString()));
                // Marks the client whose tax years load when it is ticked.
                structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.DatevMyTaxAddYear, client.Id));

                foreach (var taxYear in client.TaxYears)
                {
                    // Tax year nodes hang under the client. Each is appended to the client only
                    // after all its categories have been built.
                    var structureSelectionTaxYear = new StructureSelection(taxYear.TaxYear.ToString() ?? "", taxYear.TaxYear.ToString(), ref structureSelectionClient, StructureSelectionType.Tax);

                    foreach (var category in taxYear.Categories)
                    {
                        var categoryName = category.Name;
                        // The id is appended in parentheses only when one exists. For example,
                        // name "Invoices" with id "7" shows as "Invoices (7)", and with no id it
                        // shows as just "Invoices".
                        if (!string.IsNullOrEmpty(category.Id))
                        {
                            categoryName += $" ({category.Id})";
                        }

                        // The value falls back to the name only when Id is null. An empty-string
                        // Id therefore stays the value even though it was left out of the display
                        // name.
                        var categoryValue = category.Id ?? category.Name;
                        var structureSelectionCategory = new StructureSelection(categoryName, categoryValue, ref structureSelectionTaxYear, StructureSelectionType.Category);

                        structureSelectionCategory.CustomValues.Add(new CustomValue(CustomValueType.Name, category.Name));
                        structureSelectionCategory.CustomValues.Add(new CustomValue(CustomValueType.DatevCategoryId, category.Id));

                        // SubCategories may be null, in which case the category stays a leaf.
                        if (category.SubCategories != null)
                        {
                            foreach (var subCategory in category.SubCategories)
                            {
                                // Subcategories use the same naming and value-fallback rules as
                                // categories, e.g. "Travel (3)" with value "3".
                                var subCategoryName = subCategory.Name;
                                if (!string.IsNullOrEmpty(subCategory.Id))
                                {
                                    subCategoryName += $" ({subCategory.Id})";
                                }

                                var subCategoryValue = subCategory.Id ?? subCategory.Name;
                                var structureSelectionSubCategory = new StructureSelection(subCategoryName, subCategoryValue, ref structureSelectionCategory, StructureSelectionType.SubCategory);

                                structureSelectionSubCategory.CustomValues.Add(new CustomValue(CustomValueType.Name, subCategory.Name));
                                structureSelectionSubCategory.CustomValues.Add(new CustomValue(CustomValueType.DatevSubCategoryId, subCategory.Id));

                                structureSelectionCategory.Childs.Add(structureSelectionSubCategory);
                            }
                        }

                        structureSelectionTaxYear.Childs.Add(structureSelectionCategory);
                    }

                    structureSelectionClient.Childs.Add(structureSelectionTaxYear);
                }

                structureSelectionConsultant.Childs.Add(structureSelectionClient);
            }

            structureSelections.Add(structureSelectionConsultant);
        }

        return structureSelections;
    }

    /// <summary>
    /// Builds trees with the levels Kanzlei, client and target, none of them linked through the
    /// parent-taking constructor. Null names become empty strings for the node name and value. The
    /// CustomValues, however, receive the raw names.
    /// </summary>
    public List<StructureSelection> CreateStructureSelectionFromAgenda(AgendaStructure agendaStructure)
    {
        _log.Info("CreateStructureSelectionFromAgenda()");

        var structureSelections = new List<StructureSelection>();

        foreach (var agendaKanzlei in agendaStructure.AgendaKanzleis)
        {
            var structureSelectionKanzlei = new StructureSelection(
                agendaKanzlei.Name ?? "",
                agendaKanzlei.Name ?? "",
                StructureSelectionType.AgendaConsultant);

            structureSelectionKanzlei.CustomValues.Add(new CustomValue(CustomValueType.AgendaConsulantName, agendaKanzlei.Name));

            foreach (var agendaClient in agendaKanzlei.AgendaClients)
            {
                var structureSelectionClient = new StructureSelection(
                    agendaClient.Name ?? "",
                    agendaClient.Name ?? "",
                    StructureSelectionType.AgendaClient);

                structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.AgendaClientName, agendaClient.Name));

                foreach (var agendaTarget in agendaClient.AgendaTargets)
                {
                    // A target's name is what is displayed, while its Id becomes the node value.
                    var structureSelectionTarget = new StructureSelection(
                        agendaTarget.Name ?? "",
                        agendaTarget.Id ?? "",
                        StructureSelectionType.Target);

                    structureSelectionTarget.CustomValues.Add(new CustomValue(CustomValueType.AgendaTargetName, agendaTarget.Name));
                    structureSelectionTarget.CustomValues.Add(new CustomValue(CustomValueType.AgendaTargetId, agendaTarget.Id));

                    structureSelectionClient.Childs.Add(structureSelectionTarget);
                }

                // Sorting happens only after all targets have been added. The ordinal comparison
                // orders by character code, so "Z" comes before "a" and a lowercase name sorts
                // after every uppercase one.
                structureSelectionClient.Childs.Sort((x, y) => string.Compare(x.Name, y.Name, System.StringComparison.Ordinal));

                structureSelectionKanzlei.Childs.Add(structureSelectionClient);
            }

            // Clients are sorted under each Kanzlei, but the top-level Kanzlei list keeps the
            // source order.
            structureSelectionKanzlei.Childs.Sort((x, y) => string.Compare(x.Name, y.Name, System.StringComparison.Ordinal));

            structureSelections.Add(structureSelectionKanzlei);
        }

        return structureSelections;
    }


    /// <summary>
    /// Groups a flat list of personnel records under consultant nodes. Each record becomes one
    /// DatevPersonalAkte leaf. The output keeps consultants in the order their numbers are first
    /// seen.
    /// </summary>
    public List<StructureSelection> CreateStructureSelectionFromDatevPersonalAkte(DatevPersonnels datevPersonnels)
    {
        _log.Info("CreateStructureSelectionFromDatevPersonalAkte()");

        var structureSelections = new List<StructureSelection>();

        foreach (var personnel in datevPersonnels.DatevPersonnelList)
        {
            // The lookup matches on the display text "Consulantnr: " plus the number, using a
            // linear scan of the nodes built so far. A null number concatenates as empty, so all
            // records without a number share one "Consulantnr: " node.
            var structureSelectionConsultant =
                structureSelections.FirstOrDefault(x => x.Name == "Consulantnr: " + personnel.ConsulantNumber);

            if (structureSelectionConsultant == null)
            {
                // The first record with a given consultant number creates the node, and later
                // records with the same number reuse it.
                structureSelectionConsultant = new StructureSelection(
                    "Consulantnr: " + personnel.ConsulantNumber,
                    personnel.ConsulantNumber ?? "",
                    StructureSelectionType.Consultant)
                {
                    HasChilds = true
                };

                //consulantnumber always used as register prefix
                structureSelectionConsultant.CustomValues.Add(
                    new CustomValue(CustomValueType.RegisterPrefix, personnel.ConsulantNumber));

                structureSelections.Add(structureSelectionConsultant);
            }

            // The placeholder is written onto the source record itself, so callers holding
            // datevPersonnels see it afterwards.
            if (personnel.Name == null) personnel.Name = "Kein Name vorhanden";

            // The leaf shows name and client number, e.g. "Alpha - 42". A null client number
            // leaves the value empty.
            var structureSelectionClient = new StructureSelection(
                $"{personnel.Name} - {personnel.ClientNumber}",
                personnel.ClientNumber ?? "",
                StructureSelectionType.DatevPersonalAkte);

            structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.ClientId, personnel.ClientGuid));
            // Each leaf repeats its consultant's RegisterPrefix next to the client's GUID.
            structureSelectionClient.CustomValues.Add(new CustomValue(CustomValueType.RegisterPrefix, personnel.ConsulantNumber));

            structureSelectionConsultant.Childs.Add(structureSelectionClient);
        }

        return structureSelections;
    }

    /// <summary>
    /// Builds trees with the levels client, domain, folder and register. Domains are looped inside
    /// the client loop, so every client gets its own full copy of all domains. For example, 3
    /// clients and 2 domains produce 6 domain nodes. Ids are turned into text by interpolation, and
    /// no CustomValues are attached.
    /// </summary>
    public List<StructureSelection> CreateStructureSelectionFromDatevDms(DmsStructure datevDmsStructure)
    {
        _log.Info("CreateStructureSelectionFromDatevDms()");

        var structureSelections = new List<StructureSelection>();

        foreach (var client in datevDmsStructure.DmsClients)
        {
            var structureSelectionClient = new StructureSelection(client.Name ?? "", $"{client.Id}",
                StructureSelectionType.DmsClient);
            foreach (var domain in datevDmsStructure.DmsDomains)
            {
                var structureSelectionDomain = new StructureSelection(domain.Name ?? "", $"{domain.Id}",
                    ref structureSelectionClient,
                    StructureSelectionType.DmsDomain);

                foreach (var folder in domain.Folders)
                {
                    var structureSelectionFolder = new StructureSelection(folder.Name ?? "", $"{folder.Id}",
                        ref structureSelectionDomain,
                        StructureSelectionType.DmsFolder);
                    foreach (var register in folder.Registers)
                    {
                        var structureSelectionRegister = new StructureSelection(register.Name ?? "", $"{register.Id}",
                            ref structureSelectionFolder,
                            StructureSelectionType.DmsRegister);

                        structureSelectionFolder.Childs.Add(structureSelectionRegister);
                    }

                    structureSelectionDomain.Childs.Add(structureSelectionFolder);
                }

                structureSelectionClient.Childs.Add(structureSelectionDomain);
            }

            structureSelections.Add(structureSelectionClient);
        }

        return structureSelections;
    }

    /// <summary>
    /// Sets Parent top-down. When called without a parent, the root keeps whatever Parent it had,
    /// and every child is pointed at the node whose Childs list holds it. The recursion goes as
    /// deep as the tree.
    /// </summary>
    public void SetParentsRecursive(
        StructureSelection structure,
        StructureSelection? parentStructure = null)
    {
        if (parentStructure != null)
        {
            structure.Parent = parentStructure;
        }

        foreach (var child in structure.Childs)
        {
            SetParentsRecursive(child, structure);
        }
    }

    /// <summary>
    /// Gives every node in the subtree, the root included, the same command instance.
    /// </summary>
    public void SetCommandsRecursive(
        StructureSelection structure,
        ICommand command)
    {
        structure.CheckboxCommand = command;

        foreach (var child in structure.Childs)
        {
            SetCommandsRecursive(child, command);
        }
    }

    /// <summary>
    /// Works like SetCommandsRecursive but sets ExtraCommand, so the two commands can be assigned
    /// independently.
    /// </summary>
    public void SetExtraCommandsRecursive(
        StructureSelection structure,
        ICommand command)
    {
        structure.ExtraCommand = command;

        foreach (var child in structure.Childs)
        {
            SetExtraCommandsRecursive(child, command);
        }
    }

    /// <summary>
    /// Counts checked nodes of the register-level types listed here across all trees. Consultant,
    /// client, Kanzlei, tax year and DMS client nodes are never counted, even when checked.
    /// </summary>
    public int CalculateCheckedRegisterElements(IEnumerable<StructureSelection> structureSelections)
    {
        List<StructureSelectionType> structureSelectionRelevantTypes =
        [
            StructureSelectionType.DocumentType,
            StructureSelectionType.Category,
            StructureSelectionType.SubCategory,
            StructureSelectionType.DmsDomain,
            StructureSelectionType.DmsFolder,
            StructureSelectionType.DmsRegister,
            StructureSelectionType.Target,
            StructureSelectionType.DatevPersonalAkte
        ];

        return CalculateCheckedElements(structureSelections, structureSelectionRelevantTypes);
    }

    /// <summary>
    /// Only Client and DmsClient nodes count. That covers UO, MyTaxes and DMS clients, but not
    /// Agenda clients or personnel leaves, which have other types.
    /// </summary>
    public int CalculateCheckedClients(IEnumerable<StructureSelection> structureSelections)
    {
        List<StructureSelectionType> structureSelectionRelevantTypes =
        [
            StructureSelectionType.Client,
            StructureSelectionType.DmsClient
        ];

        return CalculateCheckedElements(structureSelections, structureSelectionRelevantTypes);
    }

    /// <summary>
    /// Null input counts as zero. Each root is counted separately and the results are summed; for
    /// example, two roots with 3 and 1 matching checked nodes give 4.
    /// </summary>
    private int CalculateCheckedElements(IEnumerable<StructureSelection>? structureSelections, IEnumerable<StructureSelectionType> structureSelectionTypes)
    {
        if (structureSelections == null)
        {
            return 0;
        }

        var checkedValues = 0;
        foreach (var selection in structureSelections)
        {
            var structureSelectionRelevantTypesCopy = structureSelectionTypes.ToList();
            checkedValues += CountCheckedRecursive(selection, structureSelectionRelevantTypesCopy);
        }

        return checkedValues;
    }

    /// <summary>
    /// A node counts when it is checked and its type is in the list, whatever its parent's state.
    /// Its children are visited whether or not it is checked, so a checked child under an unchecked
    /// parent still counts.
    /// </summary>
    private int CountCheckedRecursive(
        StructureSelection structureSelection,
        IEnumerable<StructureSelectionType> structureSelectionTypes)
    {
        var checkedCount = 0;

        var structureSelectionTypesCopy = structureSelectionTypes.ToList();
        if (structureSelection.IsChecked &&
            IsCountable(structureSelection, structureSelectionTypesCopy))
        {
            checkedCount++;
        }

        foreach (var child in structureSelection.Childs)
        {
            checkedCount += CountCheckedRecursive(child, structureSelectionTypesCopy);
        }

        return checkedCount;
    }

    private bool IsCountable(
        StructureSelection structureSelection,
        IEnumerable<StructureSelectionType> structureSelectionTypes)
    {
        // Matches the node's Type by a linear search of the given list.
        return structureSelectionTypes.Contains(structureSelection.Type);
    }
}
