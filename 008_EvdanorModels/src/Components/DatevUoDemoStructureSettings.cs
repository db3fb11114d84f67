/*
 * Settings for a DATEV Unternehmen online demo structure: counts default to 1 and the number lists
 * start empty.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Components;

public class DatevUoDemoStructureSettings
{
    public bool IsEnabled { get; set; }
    public int CountConsultants { get; set; } = 1;
    public int CountClients { get; set; } = 1;
    public List<string> ConsultantNumbers { get; set; } = new();
    public List<string> ClientNumbers { get; set; } = new();
    public int CountDocumentTypes { get; set; } = 1;
}
