using System;
using System.Collections.Generic;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.IndexCreator.Models;

/// <summary>
/// A fetched structure as cached in the structure cache folder: its type, when it was fetched and
/// the selection tree built from it.
/// </summary>
public class SavedStructure
{
    public StructureType StructureType { get; set; }

    public DateTime FetchedAt { get; set; }

    public List<StructureSelection> Structure { get; set; } = new List<StructureSelection>();
}
